// Kernel stand-in's part for the XML dialogs: the interpreter keeps the dialog instructions handed to
// it, in order; it has no statement language to run them with.
using System.Collections.Generic;

internal unsafe partial class Module1
{
    /// <summary>The dialog instructions the interpreter was given, oldest first.</summary>
    internal static readonly List<string> DialogInstructions = new List<string>();

    /// <summary>Hands one dialog instruction to the interpreter.</summary>
    internal static void IpExecDialogInstruction(KString* s)
    {
        lock (DialogInstructions) DialogInstructions.Add(KStrings.Text(s));
    }
}

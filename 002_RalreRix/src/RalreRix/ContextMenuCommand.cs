/*
 * Adapts design-time commands into items of the CyveRio menu class so that a designer's context
 * menu can show them. Each instance either wraps a System.ComponentModel.Design MenuCommand and
 * takes its display text from a static table of standard command IDs, or wraps a DesignerVerb and
 * takes the verb's own text, or is a plain item built through the base constructors with neither.
 * The same static table also answers lookups from a keyboard shortcut to a command ID, and from a
 * command to its shortcut or its localized name. The CommandID property then reports the ID of
 * whichever wrapped object is present.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using CyveRio.MagicLibrary.Menus;
using MenuCommand = System.ComponentModel.Design.MenuCommand;
using Util = CyveRio.DsgControls.Util;

namespace RalreRix {
    /// <summary>
    /// Carries at most one of a wrapped designer command or designer verb: the constructor that ran
    /// decides which one, and the text-based base constructors leave both null.
    /// </summary>
    public class ContextMenuCommand : CyveRio.MagicLibrary.Menus.MenuCommand
    {
        #region Fields

        /// <summary>
        /// One table row pairs a designer command ID with its keyboard shortcut and its localized
        /// display text.
        /// </summary>
        class CommandStruct {
            public CommandID ID;
            public Shortcut Shortcut;
            public string Text;

            public CommandStruct(CommandID id, Shortcut sc, string text) {
                ID       = id;
                Shortcut = sc;
                Text     = text;
            }

            /// <summary>
            /// For the Copy row this gives the localized Copy text, then ": ", the ID's own string
            /// form, " - " and CtrlC, which is handy when inspecting rows in a debugger.
            /// </summary>
            public override string ToString() {
                return Text + ": " + ID.ToString() + " - " + Shortcut;
            }
        }

        /// <summary>
        /// The table is built once, when the class's statics initialize, so Util.GetLng runs once
        /// per row and later language changes never reach these texts. It mixes StandardCommands
        /// and MenuCommands IDs. Only Copy, Cut, Delete, Paste and SelectAll carry a shortcut
        /// (CtrlC, CtrlX, Del, CtrlV, CtrlA); every other row uses Shortcut.None. All three lookups
        /// below scan in this order and stop at the first match, so row order decides the result
        /// wherever a key repeats.
        /// </summary>
        static CommandStruct[] _commands = new CommandStruct[] {
                                                           new CommandStruct(StandardCommands.AlignBottom,             Shortcut.None, Util.GetLng("AlignBottom")),
                                                           new CommandStruct(StandardCommands.AlignHorizontalCenters,  Shortcut.None, Util.GetLng("AlignHorizontalCenters")),
                                                           new CommandStruct(StandardCommands.AlignLeft,               Shortcut.None, Util.GetLng("AlignLeft")),
                                                           new CommandStruct(StandardCommands.AlignRight,              Shortcut.None, Util.GetLng("AlignRight")),
                                                           new CommandStruct(StandardCommands.AlignToGrid,             Shortcut.None, Util.GetLng("AlignToGrid")),
                                                           new CommandStruct(StandardCommands.AlignTop,                Shortcut.None, Util.GetLng("AlignTop")),
                                                           new CommandStruct(StandardCommands.AlignVerticalCenters,    Shortcut.None, Util.GetLng("AlignVerticalCenters")),
                                                           new CommandStruct(StandardCommands.ArrangeBottom,           Shortcut.None, Util.GetLng("ArrangeBottom")),
                                                           new CommandStruct(StandardCommands.ArrangeIcons,            Shortcut.None, Util.GetLng("ArrangeIcons")),
                                                           new CommandStruct(StandardCommands.ArrangeRight,            Shortcut.None, Util.GetLng("ArrangeRight")),
                                                           new CommandStruct(StandardCommands.BringForward,            Shortcut.None, Util.GetLng("BringForward")),
                                                           new CommandStruct(StandardCommands.BringToFront,            Shortcut.None, Util.GetLng("BringToFront")),
                                                           new CommandStruct(StandardCommands.CenterHorizontally,      Shortcut.None, Util.GetLng("CenterHorizontally")),
                                                           new CommandStruct(StandardCommands.CenterVertically,        Shortcut.None, Util.GetLng("CenterVertically")),
                                                           new CommandStruct(MenuCommands.ComponentTrayMenu,           Shortcut.None, Util.GetLng("ComponentTrayMenu")),
                                                           new CommandStruct(MenuCommands.ContainerMenu,               Shortcut.None, Util.GetLng("ContainerMenu")),
                                                           new CommandStruct(StandardCommands.Copy,                    Shortcut.CtrlC,Util.GetLng("Copy")),
                                                           new CommandStruct(StandardCommands.Cut,                     Shortcut.CtrlX,Util.GetLng("Cut")),
                                                           new CommandStruct(StandardCommands.Delete,                  Shortcut.Del,  Util.GetLng("Delete")),
                                                           new CommandStruct(StandardCommands.F1Help,                  Shortcut.None, Util.GetLng("F1Help")),
                                                           new CommandStruct(StandardCommands.Group,                   Shortcut.None, Util.GetLng("Group")),
                                                           new CommandStruct(StandardCommands.HorizSpaceConcatenate,   Shortcut.None, Util.GetLng("HorizSpaceConcatenate")),
                                                           new CommandStruct(StandardCommands.HorizSpaceDecrease,      Shortcut.None, Util.GetLng("HorizSpaceDecrease")),
                                                           new CommandStruct(StandardCommands.HorizSpaceIncrease,      Shortcut.None, Util.GetLng("HorizSpaceIncrease")),
                                                           new CommandStruct(StandardCommands.HorizSpaceMakeEqual,     Shortcut.None, Util.GetLng("HorizSpaceMakeEqual")),
                                                           new CommandStruct(StandardCommands.LineupIcons,             Shortcut.None, Util.GetLng("LineupIcons")),
                                                           new CommandStruct(StandardCommands.LockControls,            Shortcut.None, Util.GetLng("LockControls")),
                                                           new CommandStruct(StandardCommands.MultiLevelRedo,          Shortcut.None, Util.GetLng("MultiLevelRedo")),
                                                           new CommandStruct(StandardCommands.MultiLevelUndo,          Shortcut.None, Util.GetLng("MultiLevelUndo")),
                                                           new CommandStruct(StandardCommands.Paste,                   Shortcut.CtrlV,Util.GetLng("Paste")),
                                                           new CommandStruct(StandardCommands.PropertiesWindow,        Shortcut.None, Util.GetLng("PropertiesWindow")),
                                                           new CommandStruct(StandardCommands.Redo,                    Shortcut.None, Util.GetLng("Redo")),
                                                           new CommandStruct(StandardCommands.Replace,                 Shortcut.None, Util.GetLng("Replace")),
                                                           new CommandStruct(StandardCommands.SelectAll,               Shortcut.CtrlA,Util.GetLng("SelectAll")),
                                                           new CommandStruct(MenuCommands.SelectionMenu,               Shortcut.None, Util.GetLng("SelectionMenu")),
                                                           new CommandStruct(StandardCommands.SendBackward,            Shortcut.None, Util.GetLng("SendBackward")),
                                                           new CommandStruct(StandardCommands.SendToBack,              Shortcut.None, Util.GetLng("SendToBack")),
                                                           new CommandStruct(StandardCommands.ShowGrid,                Shortcut.None, Util.GetLng("ShowGrid")),
                                                           new CommandStruct(StandardCommands.ShowLargeIcons,          Shortcut.None, Util.GetLng("ShowLargeIcons")),
                                                           new CommandStruct(StandardCommands.SizeToControl,           Shortcut.None, Util.GetLng("SizeToControl")),
                                                           new CommandStruct(StandardCommands.SizeToControlHeight,     Shortcut.None, Util.GetLng("SizeToControlHeight")),
                                                           new CommandStruct(StandardCommands.SizeToControlWidth,      Shortcut.None, Util.GetLng("SizeToControlWidth")),
                                                           new CommandStruct(StandardCommands.SizeToFit,               Shortcut.None, Util.GetLng("SizeToFit")),
                                                           new CommandStruct(StandardCommands.SizeToGrid,              Shortcut.None, Util.GetLng("SizeToGrid")),
                                                           new CommandStruct(StandardCommands.SnapToGrid,              Shortcut.None, Util.GetLng("SnapToGrid")),
                                                           new CommandStruct(StandardCommands.TabOrder,                Shortcut.None, Util.GetLng("TabOrder")),
                                                           new CommandStruct(MenuCommands.TraySelectionMenu,           Shortcut.None, Util.GetLng("TraySelectionMenu")),
                                                           new CommandStruct(StandardCommands.Undo,                    Shortcut.None, Util.GetLng("Undo")),
                                                           new CommandStruct(StandardCommands.Ungroup,                 Shortcut.None, Util.GetLng("Ungroup")),
                                                           new CommandStruct(StandardCommands.VerbLast,                Shortcut.None, Util.GetLng("VerbLast")),
                                                           new CommandStruct(StandardCommands.VertSpaceConcatenate,    Shortcut.None, Util.GetLng("VertSpaceConcatenate")),
                                                           new CommandStruct(StandardCommands.VertSpaceDecrease,       Shortcut.None, Util.GetLng("VertSpaceDecrease")),
                                                           new CommandStruct(StandardCommands.VertSpaceIncrease,       Shortcut.None, Util.GetLng("VertSpaceIncrease")),
                                                           new CommandStruct(StandardCommands.VertSpaceMakeEqual,      Shortcut.None, Util.GetLng("VertSpaceMakeEqual")),
                                                           new CommandStruct(StandardCommands.ViewGrid,                Shortcut.None, Util.GetLng("ViewGrid"))
                                                       };

        /// <summary>
        /// Set only by the MenuCommand constructor, so it stays null for every other constructor.
        /// </summary>
        private MenuCommand command = null;
        /// <summary>
        /// Set only by the DesignerVerb constructor.
        /// </summary>
        private DesignerVerb verb = null;

        #endregion

        #region Constructor

        /// <summary>
        /// These three constructors pass straight to the base menu item and leave command and verb
        /// null, so CommandID returns null for items made this way.
        /// </summary>
        public ContextMenuCommand(string text) : base(text)
        {
        }

        public ContextMenuCommand(string text, EventHandler clickHandler) : base(text, clickHandler)
        {
        }

        public ContextMenuCommand(string text, Shortcut shortcut, EventHandler clickHandler) : base(text, shortcut, clickHandler)
        {
        }

        /// <summary>
        /// Runs the base parameterless constructor first. c must be non-null, because
        /// GetStandardCommandName reads c.CommandID before any check.
        /// </summary>
        public ContextMenuCommand( MenuCommand c) 
        {
            command = c;
            // Gets null when c's ID is not in the table, so a command outside the standard list
            // ends up with no text.
            _text   = GetStandardCommandName(c);
            // Checked, Enabled and Visible are read once here, and later changes on c are not
            // copied across.
            Checked = c.Checked;
            Enabled = c.Enabled;
            Visible = c.Visible;
        }

        public ContextMenuCommand( DesignerVerb v)
        {
            verb = v;
            // Uses the verb's text as given rather than looking it up in the table; v must be
            // non-null.
            _text = verb.Text;
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Returns the ID of the first row with this shortcut, or null when no row has it. For
        /// example, Shortcut.CtrlV yields StandardCommands.Paste. Shortcut.None yields the first
        /// row's ID, AlignBottom, because most rows share None.
        /// </summary>
        public static CommandID GetCommand(Shortcut sh) {
            foreach(CommandStruct cs in _commands) {
                if ( cs.Shortcut == sh ) {
                    return cs.ID;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the shortcut of the first row whose ID compares equal to mc.CommandID with ==,
        /// or Shortcut.None when no row matches. A null mc throws as soon as CommandID is read.
        /// </summary>
        public static Shortcut GetShortcut(MenuCommand mc) {
            foreach(CommandStruct cs in _commands) {
                if ( cs.ID == mc.CommandID ) {
                    return cs.Shortcut;
                }
            }
            return Shortcut.None;
        }

        /// <summary>
        /// Uses the same scan as GetShortcut but returns the row's localized text. Null means the
        /// ID is not one of the listed commands, and the MenuCommand constructor stores that null
        /// as the item's text.
        /// </summary>
        public static string GetStandardCommandName(MenuCommand mc) {
            foreach(CommandStruct cs in _commands) {
                if ( cs.ID == mc.CommandID ) {
                    return cs.Text;
                }
            }
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null unless the item was built from a DesignerVerb.
        /// </summary>
        public DesignerVerb Verb 
        {
            get {
                if ( verb != null ) {
                    return verb;
                }
                return null;
            }
        }

        /// <summary>
        /// Null unless the item was built from a MenuCommand.
        /// </summary>
        public MenuCommand  Command 
        {
            get {
                if ( command != null ) {
                    return command;
                }
                return null;
            }
        }

        /// <summary>
        /// This is the ID a consumer can pass back to the designer. It is taken from the wrapped
        /// verb or command rather than from the table.
        /// </summary>
        public CommandID CommandID 
        {
            get {
                // The verb is checked first. Each constructor sets at most one of verb and
                // command, so this order only matters if both somehow became set.
                if ( verb != null ) {
                    return verb.CommandID;
                }
                if ( command != null ) {
                    return command.CommandID;
                }
                // Reached for items made by the text-based constructors, which wrap neither a verb
                // nor a command.
                return null;
            }
        }

        #endregion
    }
}

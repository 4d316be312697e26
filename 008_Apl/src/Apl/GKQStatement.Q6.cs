using System.Runtime.InteropServices;
using GSys;

namespace Apl
{
   /// <summary>
   /// The fields of GKQStatement that stood in Q6 (EVENTS.CS) and the two GSysDscData members it lacked.
   /// </summary>
   public partial class GKQStatement
   {
      private unsafe DBs.KQDscStatement* _Statement;

      private uint _dba;

      private bool _Marked;

      private int _SecBgn;

      private int _SecEnd;

      /// <summary>
      /// A new statement at the same DB address with a copy of this statement's text.
      /// </summary>
      public override unsafe GSysDscData Clone()
      {
         KString* t = (KString*)Module1.@new((uint)sizeof(KString));
         try
         {
            ToKString(t);
            return new GKQStatement(_dba, t);
         }
         finally
         {
            Module1.delete((void*)t);
         }
      }

      /// <summary>
      /// Any text is a statement line; the interpreter parses it when it runs.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public override bool StringOk(int dsc, string s)
      {
         return s != null;
      }
   }
}

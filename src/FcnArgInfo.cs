/*
 * Describes one argument of a language function, its type and whether it is passed by reference.
 * ArgInfoList keeps these in call order, plus a flag for an extra window-context argument.
 */
using System.Collections.Generic;

namespace Elmerio.Sal.SymbolTable
{
    public struct FcnArgInfo
    {
        public DataType     ArgType;
        public bool         IsByRef;

        public FcnArgInfo( DataType newArgType, bool newArgIsByref )
        {
            ArgType = newArgType;
            IsByRef = newArgIsByref;
        }

    }

    public class ArgInfoList : List<FcnArgInfo>
    {
        public bool NeedsWincontextArg
        {
            get { return mNeedsWincontextArg; }
            set { mNeedsWincontextArg = value; }
        }

        private bool mNeedsWincontextArg = false;
    }

}

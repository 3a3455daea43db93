/*
 * Describes a built-in language function: its name, whether it is implemented, its return type,
 * the runtime library, namespace and function it maps to, and its argument list.
 * SALSymbolTable.LoadSALFunctions sets the properties from XML and then calls SetRuntimeArgs to
 * parse the argument string. Callers read the arguments back through LoadArgInfo.
 */
namespace Elmerio.Sal.SymbolTable
{
    public class SALLanguageFunction : ISymbol
    {
        
        string      mName;
        /// <summary>
        /// Read at the end of SetRuntimeArgs, so it must be set before that call.
        /// </summary>
        bool        mAddContextArg;
        bool        mAddFormArgs;
        bool        mImplemented;
        DataType    mReturnType;
        string      mRuntimeLibrary;
        string      mWpfRuntimeLibrary;
        string      mRuntimeNamespace;
        string      mRuntimeFunction;

        /// <summary>
        /// Filled only by SetRuntimeArgs, which appends; calling it a second time adds the
        /// arguments again.
        /// </summary>
        ArgInfoList mArgList = new ArgInfoList();

        ISymbol     mSideLink;

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public bool AddContextArg
        {
            get { return mAddContextArg; }
            set { mAddContextArg = value; }
        }

        public bool AddFormArgs
        {
            get { return mAddFormArgs; }
            set { mAddFormArgs = value; }
        }

        public bool Implemented
        {
            get { return mImplemented; }
            set { mImplemented = value; }
        }

        public DataType ReturnType
        {
            get { return mReturnType; }
            set { mReturnType = value; }
        }

        public string RuntimeLibrary
        {
            get { return mRuntimeLibrary; }
            set { mRuntimeLibrary = value; }
        }

        public string WpfRuntimeLibrary
        {
            get { return mWpfRuntimeLibrary; }
            set { mWpfRuntimeLibrary = value; }
        }

        public string RuntimeNamespace
        {
            get { return mRuntimeNamespace; }
            set { mRuntimeNamespace = value; }
        }

        public string RuntimeFunction
        {
            get { return mRuntimeFunction; }
            set { mRuntimeFunction = value; }
        }

        /// <summary>
        /// Each comma-separated item is trimmed and upper-cased. Its first character is a prefix,
        /// where only O marks by-reference, and the rest is a type code for MacroToTypeEnum. E.g.
        /// "IINT, OLNG" yields INT by value (TypeInteger) and LNG by reference (TypeLong). Because
        /// of the upper-casing, long names such as Number become NUMBER and map to TypeObject.
        /// </summary>
        public void SetRuntimeArgs( string argItems )
        {
            string[] items = argItems.Split(',');
            int i;
            FcnArgInfo argInfo;
            string s;
            for (i = 0; i < items.Length; i++)
            {
                argInfo = new FcnArgInfo();
                s = items[i].Trim().ToUpper();
                argInfo.IsByRef = s.StartsWith("O");
                argInfo.ArgType = SALSymbolTable.MacroToTypeEnum(s.Substring(1));
                mArgList.Add(argInfo);
            }

            // The context argument always goes last and is passed by value.
            if (AddContextArg)
            {
                mArgList.Add(new FcnArgInfo(DataType.TypeContext, false));
            }
        }

        #region ISymbol Members

        public DataType DataType
        {
            get { return mReturnType; }
        }

        public bool FindItem(string itemName, ref string newReference, ref ISymbol foundItem, ScopeSwitchList scopeList)
        {
            return false;
        }


        public string FullName
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }


        public SALContext GetContext()
        {
            return new SALContext(mName);
        }

        public string GetResolvedValue(SALSymbolTable st)
        {
            // Functions have no constant value.
            return "";
        }

        /// <summary>
        /// Appends to the caller's list without clearing it; FcnArgInfo is a struct, so the list
        /// gets copies.
        /// </summary>
        public void LoadArgInfo(ArgInfoList argInfo)
        {
            foreach (FcnArgInfo item in mArgList)
            {
                argInfo.Add(item);
            }

        }


        public void LoadSymbols(SALSymbolTable st)
        {
            
        }

        public ISymbol ParentSymbol
        {
            get { return null; }
        }

        public ISymbol SideLink
        {
            get { return mSideLink; }
            set { mSideLink = value; }
        }

        public string SymbolName
        {
            get { return mName; }
        }

        public SymbolType SymbolType
        {
            get { return SymbolType.FunctionSymbol; }
        }

        #endregion

    }

}

/*
 * Represents one built-in language constant: a name with a fixed value string and a data type,
 * created by SALSymbolTable.LoadSALConstants. It has no parent, members or arguments, so most
 * ISymbol members return nothing.
 */
namespace Elmerio.Sal.SymbolTable
{
    class SALLanguageConstant : ISymbol
    {
        
        string      mName = "";
        /// <summary>
        /// Kept when the XML element has no DataType attribute.
        /// </summary>
        DataType    mDataType = DataType.TypeDecimalNative;
        string      mValue;
        ISymbol     mSideLink;

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public string Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public DataType DataType
        {
            get { return mDataType; }
            set { mDataType = value; }
        }

        #region ISymbol Members


        public bool FindItem(string itemName, ref string newReference, ref ISymbol foundItem, ScopeSwitchList scopeList)
        {
            // A constant has no members to search.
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
            // Only the name is set, so the symbol lands in slot Hash(name), where FindItem looks
            // for it.
            return new SALContext(mName);
        }

        public string GetResolvedValue(SALSymbolTable st)
        {
            // Returned exactly as loaded from the XML; the table argument is ignored.
            return mValue;
        }

        public void LoadArgInfo(ArgInfoList argInfo)
        {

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
            get { return SymbolType.ConstantSymbol; }
        }

        #endregion

    }

}

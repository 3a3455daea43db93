/*
 * Holds one scope switch as an immutable pair of a ScopeSwitchType and a scope name;
 * ScopeSwitchList keeps them in order for ISymbol.FindItem.
 */
namespace Elmerio.Sal.SymbolTable
{
    public class ScopeSwitchInfo
    {

        private ScopeSwitchType mSwitchType;
        private string          mScopeName;

        public ScopeSwitchInfo( ScopeSwitchType newSwitchType )
        {
            mSwitchType = newSwitchType;
            // Without a name, the scope name is an empty string rather than null.
            mScopeName  = "";
        }

        public ScopeSwitchInfo( ScopeSwitchType newSwitchType, string newScopeName )
        {
            mSwitchType = newSwitchType;
            mScopeName  = newScopeName;
        }

        public string ScopeName
        { 
            get 
            {
                return mScopeName;
            }
        }

        public ScopeSwitchType SwitchType
        {
            get 
            {
                return mSwitchType;
            }
        }

    }

}

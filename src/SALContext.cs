/*
 * Holds the naming parts of a symbol (its name plus enclosing function, control, column, form,
 * class and MDI) and folds them into a slot index for SALSymbolTable, with a static limit shared
 * by every instance.
 */
namespace Elmerio.Sal.SymbolTable
{
    public class SALContext
    {
        
        private string          mName = "";
        private string          mFunction = "";
        private string          mControl = "";
        private string          mColumn = "";
        private string          mForm = "";
        private string          mClass = "";
        private string          mMDI = "";

        /// <summary>
        /// Shared by all contexts. SALSymbolTable.Initialize sets it to the table length; while it
        /// is 0, Hash divides by zero.
        /// </summary>
        private static int      mHashLimit = 0;

        public SALContext()
        {

        }

        public SALContext( string itemName )
        {
            mName = itemName;
        }

        public static int HashLimit
        {
            get 
            {
                return mHashLimit;
            }
            set
            {
                mHashLimit = value;
            }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public string Function
        {
            get { return mFunction; }
            set { mFunction = value; }
        }

        public string Control
        {
            get { return mControl; }
            set { mControl = value; }
        }

        public string Column
        {
            get { return mColumn; }
            set { mColumn = value; }
        }

        public string Form
        {
            get { return mForm; }
            set { mForm = value; }
        }

        public string Class
        {
            get { return mClass; }
            set { mClass = value; }
        }

        public string MDI
        {
            get { return mMDI; }
            set { mMDI = value; }
        }

        public int HashValue()
        {
            // Parts are joined without separators, class first and name last, so a context with
            // only Name set hashes exactly like Hash(name).
            return Hash(mClass + mMDI + mForm + mColumn + mControl + mFunction + mName);
        }

        public static int Hash(string hashString)
        {
            // Masking the sign bit keeps the remainder in 0..HashLimit-1; a hash code of -5
            // becomes 2147483643, which modulo 1500 gives 1143.
            return (hashString.GetHashCode() & 0x7fffffff) % mHashLimit;
        }

    }

}

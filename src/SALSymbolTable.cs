/*
 * Builds and queries the process-wide table of built-in language symbols. One instance comes from
 * GetSymbolTable, and Initialize must size its array and set SALContext.HashLimit before
 * LoadSALConstants, LoadSALFunctions, AddItem or FindItem run. The loaders parse XML from embedded
 * resources into SALLanguageConstant and SALLanguageFunction objects, use MacroToTypeEnum to turn
 * type codes into DataType values, and insert them with AddItem. The table uses separate chaining:
 * each slot holds the first symbol hashed there, later ones hang off it through SideLink, and
 * FindItem walks that chain by name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Resources;


namespace Elmerio.Sal.SymbolTable
{
    /// <summary>
    /// Kinds of scope change recorded in ScopeSwitchInfo and passed to ISymbol.FindItem through
    /// ScopeSwitchList.
    /// </summary>
    public enum ScopeSwitchType
    {
        ToDirectForm,
        ToRemoteForm,
        ToDirectMDI,
        ToRemoteMDI,
        ToGlobal,
        ToLinkedGridForm,
        ToObject
    }

    public class SALSymbolTable
    {

        public string   AppNamespace = "";
        public string   AppName     = "";

        /// <summary>
        /// Slot array indexed by SALContext.Hash; null until Initialize.
        /// </summary>
        private ISymbol[]                   mTable;
        /// <summary>
        /// Equals SALContext.HashLimit after Initialize, so every hash is a valid index.
        /// </summary>
        private int                         mTableSize = 0;
        /// <summary>
        /// Counts insertions that landed in an occupied slot, not the length of any chain.
        /// </summary>
        private int                         mNumCollisions;
        private int                         mNumItems;
        /// <summary>
        /// Largest chain position any insertion reached; 1 means no insertion has collided yet.
        /// </summary>
        private int                         mMaxSideDepth;

        /// <summary>
        /// Created lazily by GetSymbolTable and dropped by ClearSymbolTable.
        /// </summary>
        private static SALSymbolTable       mTheSymbolTable = null;


        public static SALSymbolTable GetSymbolTable() 
        {
            if (mTheSymbolTable == null)
            {
                // The new instance has no array yet; Initialize has to follow before anything is
                // added.
                mTheSymbolTable = new SALSymbolTable();
            }
            return mTheSymbolTable;
        }

        public static void ClearSymbolTable() 
        {
            // The next GetSymbolTable returns a fresh, empty instance; SALContext.HashLimit keeps
            // its old value until Initialize runs again.
            mTheSymbolTable = null;
        }

        public bool LoadSALConstants()
        {
            
            try
            {
                using (System.IO.StringReader sr = new System.IO.StringReader(Resources.sal_constants))
                {
                    XmlDocument xdoc = new XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities referenced
                    // by the document.
                    xdoc.XmlResolver = null;
                    
                    xdoc.Load(sr);

                    // Matches constant elements at any depth in the document.
                    XmlNodeList nodes = xdoc.GetElementsByTagName("constant");
                    SALLanguageConstant salConst;
                    foreach (XmlNode node in nodes)
                    {
                        salConst = new SALLanguageConstant();
                        // Name comes from the first child node and value from the last; an element
                        // with a single child uses the same text for both.
                        salConst.Name = node.FirstChild.InnerText;
                        salConst.Value = node.LastChild.InnerText;
                        XmlAttribute att = node.Attributes["DataType"];
                        if (att != null)
                        {
                            // Parsed by enum member name, case-sensitively; an unknown name throws
                            // and ends the whole load with false.
                            salConst.DataType = (DataType)Enum.Parse(typeof(DataType), att.Value);
                        }

                        // No name check: a duplicate name is chained after the earlier symbol, and
                        // FindItem returns the earlier one.
                        AddItem(salConst);
                    }

                }

            }
            catch (Exception)
            {
                // Any failure, including AddItem throwing when Initialize has not run, returns
                // false; symbols added before the failure stay in the table.
                return false;
            }

            return true;

        }


        public bool LoadSALFunctions()
        {

            try
            {
                using (System.IO.StringReader sr = new System.IO.StringReader(Resources.sal_fcn_lookup))
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.XmlResolver = null;
                    
                    xdoc.Load(sr);

                    XmlNodeList nodes = xdoc.GetElementsByTagName("sal_fcn_item");
                    SALLanguageFunction salFcn;
                    foreach (XmlNode node in nodes)
                    {

                        salFcn = new SALLanguageFunction();

                        //load attributes
                        XmlAttribute att = node.Attributes["add_ctx"];
                        // Accepts "y" or "Y"; a missing attribute leaves the flag false. This is
                        // set before the child loop, so SetRuntimeArgs sees it.
                        if ((att != null) && (att.Value.ToUpper() == "Y"))
                        {
                            salFcn.AddContextArg = true;
                        }
                        
                        att = node.Attributes["add_form_args"];
                        if ((att != null) && (att.Value.ToUpper() == "Y"))
                        {
                            salFcn.AddFormArgs = true;
                        }
                        
                        //load child nodes
                        foreach (XmlNode childNode in node.ChildNodes)
                        {

                            // Children with empty text are skipped, so their properties keep
                            // defaults: Implemented false and ReturnType TypeObject, the 0 value.
                            if (!string.IsNullOrEmpty(childNode.InnerText))
                            {

                                // Unrecognised child names are ignored.
                                switch (childNode.Name)
                                {
                                    case "sal_fcn":
                                        salFcn.Name = childNode.InnerText;
                                        break;
                                    case "implemented":
                                        salFcn.Implemented = (childNode.InnerText.ToUpper() == "Y");
                                        break;
                                    case "return_typ":
                                        salFcn.ReturnType = MacroToTypeEnum(childNode.InnerText);
                                        break;
                                    case "runtime_lib":
                                        salFcn.RuntimeLibrary = childNode.InnerText;
                                        // Both library names are kept so either runtime can be
                                        // targeted.
                                        salFcn.WpfRuntimeLibrary = MapToWpfLib(childNode.InnerText);
                                        break;
                                    case "runtime_namespace":
                                        salFcn.RuntimeNamespace = childNode.InnerText;
                                        break;
                                    case "runtime_fcn":
                                        salFcn.RuntimeFunction = childNode.InnerText;
                                        break;
                                    case "runtime_args":
                                        // Depends on document order: runtime_args is parsed only
                                        // if an implemented child saying Y came earlier in the
                                        // same item.
                                        if (salFcn.Implemented)
                                        {
                                            salFcn.SetRuntimeArgs(childNode.InnerText);
                                        }
                                        break;
                                }
                            }
                        }

                        // Added even when some children were missing or empty.
                        AddItem(salFcn);
                    }

                }

            }
            catch (Exception)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Two Windows Forms runtime library names map to WPF counterparts; every other name, null
        /// included, is returned unchanged.
        /// </summary>
        private static string MapToWpfLib(string winformsLib)
        {
            string wpflib = null;

            switch (winformsLib)
            {
                case "SalWindowsM":
                    wpflib = "Elmerio.Cougar.SalWindows";
                    break;
                case "SalReportM":
                    wpflib = "Elmerio.TD.Wpf.SalReport";
                    break;

                default:
                    wpflib = winformsLib;
                    break;

            }

            return wpflib;

        }

        /// <summary>
        /// Turns a type code, either a three-letter code or a long display name, into a DataType,
        /// matching case-sensitively; anything unknown becomes TypeObject. The input must have at
        /// least three characters, or Substring throws.
        /// </summary>
        public static DataType MacroToTypeEnum(string strDataType)
        {
            DataType retType;

            bool isArray = false;
            // Only an exact ARRAY after the first three characters counts: "INTARRAY" is cut to
            // "INT", while "INTARRAYS" falls through to the default.
            if (strDataType.Substring(3) == "ARRAY")
            {
                isArray = true;
                strDataType = strDataType.Substring(0, 3);
            }

            switch (strDataType)
            {
                case "INT":
                    retType = DataType.TypeInteger;
                    break;
                case "LNG":
                case "BYT":
                    retType = DataType.TypeLong;
                    break;
                case "Number":
                case "DBL":
                    retType = DataType.TypeDecimal;
                    break;
                case "NUM":
                    retType = DataType.TypeAnyNum;
                    break;
                case "NAT":
                    retType = DataType.TypeAnyNumNative;
                    break;
                case "LON":
                    retType = DataType.TypeLongNative;
                    break;
                case "DEC":
                    retType = DataType.TypeDecimalNative;
                    break;
                case "FIL":
                case "File Handle":
                    retType = DataType.TypeFileHandle;
                    break;
                case "DTE":
                    retType = DataType.TypeDateNative;
                    break;
                case "BOL":
                case "Boolean":
                    retType = DataType.TypeBoolean;
                    break;
                case "PRM":
                    retType = DataType.TypeMessageParam;
                    break;
                case "DAT":
                case "Date":
                case "Date/Time":
                    retType = DataType.TypeDate;
                    break;
                case "AST":
                    retType = DataType.TypeAnyString;
                    break;
                case "STL":
                    retType = DataType.TypeLongString;
                    break;
                case "String":
                case "Long String":
                case "STR":
                    retType = DataType.TypeString;
                    break;
                case "BIN":
                    retType = DataType.TypeBinary;
                    break;
                case "SOB":
                    retType = DataType.TypeStringOrBinary;
                    break;
                case "QRY":
                    retType = DataType.TypeQuery;
                    break;
                case "SQL":
                case "Sql Handle":
                    retType = DataType.TypeDataObject;
                    break;
                case "RPT":
                    retType = DataType.TypeReportBindString;
                    break;
                case "OBJ":
                    retType = DataType.TypeObject;
                    break;
                case "FRM":
                    retType = DataType.TypeForm;
                    break;
                case "GRD":
                    retType = DataType.TypeAnyGrid;
                    break;
                case "LST":
                    retType = DataType.TypeAnyList;
                    break;
                case "WIN":
                case "Window Handle":
                    retType = DataType.TypeAnyWindow;
                    break;
                case "CTL":
                    retType = DataType.TypeControl;
                    break;
                case "FLD":
                    retType = DataType.TypeAnyField;
                    break;
                case "PAR":
                    retType = DataType.TypeParentWindow;
                    break;
                case "PIC":
                    retType = DataType.TypeAnyPicture;
                    break;
                case "PCT":
                case "Picture":
                    retType = DataType.TypePicture;
                    break;
                case "COL":
                    retType = DataType.TypeColumn;
                    break;
                case "TXT":
                case "Data Field":
                case "Multiline Field":
                    retType = DataType.TypeTextBox;
                    break;
                case "LBX":
                case "List Box":
                    retType = DataType.TypeList;
                    break;
                case "LTV":
                    retType = DataType.TypeListView;
                    break;
                case "VLB":
                    retType = DataType.TypeVisList;
                    break;
                case "TRE":
                    retType = DataType.TypeTreeView;
                    break;
                case "CMB":
                case "Combo Box":
                    retType = DataType.TypeComboBox;
                    break;
                case "MDI":
                    retType = DataType.TypeMDI;
                    break;
                case "BUT":
                case "Pushbutton":
                    retType = DataType.TypeButton;
                    break;
                case "TOP":
                    retType = DataType.TypeTopLevel;
                    break;
                case "CHK":
                case "Check Box":
                    retType = DataType.TypeCheckBox;
                    break;
                case "OPT":
                case "Option Button":
                case "Radio Button":
                    retType = DataType.TypeOption;
                    break;
                case "CGR":
                case "Child Table":
                    retType = DataType.TypeChildGrid;
                    break;
                case "PGR":
                    retType = DataType.TypeParentGrid;
                    break;
                case "TMP":
                    retType = DataType.TypeTemplate;
                    break;
                case "ARRAY":
                    retType = DataType.TypeArray;
                    break;
                case "Class Default":
                    retType = DataType.TypeClassDefault;
                    break;
                case "HWD":
                    retType = DataType.TypeWindowHandle;
                    break;
                case "SCR":
                    retType = DataType.TypeScrollBar;
                    break;
                case "TAB":
                    retType = DataType.TypeTabs;
                    break;
                case "RES":
                    retType = DataType.TypeResource;
                    break;
                case "NOD":
                    retType = DataType.TypeTreeNode;
                    break;
                case "PRB":
                    retType = DataType.TypeProgressBar;
                    break;
                case "VNT":
                case "Variant":
                    retType = DataType.TypeVariant;
                    break;
                case "ACK":
                    retType = DataType.TypeAnyCheck;
                    break;
                case "MNU":
                    retType = DataType.TypeContextMenu;
                    break;
                case "CAL":
                    retType = DataType.TypeMonthCalendar;
                    break;
                case "PIK":
                    retType = DataType.TypeDateTimePicker;
                    break;
                case "NUD":
                    retType = DataType.TypeNumericUpDown;
                    break;
                case "SPT":
                    retType = DataType.TypeSplitterWindow;
                    break;
                case "CXT":
                    retType = DataType.TypeContext;
                    break;
                case "SCN":
                case "Session Handle":
                    retType = DataType.TypeConnection;
                    break;
                case "GRA":
                    retType = DataType.TypeGraph;
                    break;
                case "QRT":
                    retType = DataType.TypeQuickReport;
                    break;
                case "VDD":
                    retType = DataType.TypeVisCombo;
                    break;
                case "TVD":
                    retType = DataType.TypeTreeViewDropDown;
                    break;
                case "MEN":
                    retType = DataType.TypeAnyMenu;
                    break;
                case "DIR":
                    retType = DataType.TypeDirListBox;
                    break;
                case "DRT":
                    retType = DataType.TypeDirTreeListBox;
                    break;
                case "DRI":
                    retType = DataType.TypeDriveListBox;
                    break;
                case "DRC":
                    retType = DataType.TypeDriveComboBox;
                    break;
                case "Background Text":
                    retType = DataType.TypeLabel;
                    break;
                case "Frame":
                    retType = DataType.TypeFrame;
                    break;
                case "Group Box":
                    retType = DataType.TypeGroupBox;
                    break;
                case "MES":
                    retType = DataType.TypeMessageable;
                    break;
                default:
                    retType = DataType.TypeObject;
                    break;
            }

            if (isArray)
            {
                // Sets the array flag on the base type, e.g. TypeInteger 24 becomes 1048.
                retType = retType | DataType.TypeArray;
            }

            return retType;

        }

        public void Initialize(int expectedNumberOfItems)
        {
            
            // Adds 1000 spare slots to spread entries; an expected 500 items gives a 1500-slot
            // table.
            expectedNumberOfItems += 1000;
            mTable = new ISymbol[expectedNumberOfItems];
            mTableSize = expectedNumberOfItems;

            // HashLimit is static, so this table size also governs every other SALContext hash in
            // the process. Calling Initialize again gives a new empty array and restarts the item
            // and collision counts.
            SALContext.HashLimit = mTableSize;

            mNumCollisions = 0;
            mNumItems = 0;

        }

        public void AddItem(ISymbol newItem)
        {
            
            // The slot comes from the symbol's whole context, while FindItem hashes only the name;
            // see ISymbol.GetContext.
            int             hashEntry = newItem.GetContext().HashValue();
            int             numHops = 1;
            ISymbol   lastItem;

            lastItem = mTable[hashEntry];

            if (lastItem == null)
            {
                mTable[hashEntry] = newItem;
            }
            else
            {
                // The new symbol will sit at least second in the chain. With three symbols already
                // in the slot, the walk below raises numHops from 2 to 4 and the new one becomes
                // the fourth.
                numHops = 2;
                mNumCollisions++;
                while (lastItem.SideLink != null)
                {
                    lastItem = lastItem.SideLink;
                    numHops++;
                    // A slot holds at most 100 symbols; adding the 101st throws after
                    // mNumCollisions was already raised, and the item is not linked or counted.
                    if (numHops > 100)
                    {
                        throw new Exception("Maximum sideways depth exceeded in symbol table");
                    }
                }
                // Appended at the tail, so chain order is insertion order.
                lastItem.SideLink = newItem;
            }

            mNumItems++;
            if (numHops > mMaxSideDepth)
            {
                mMaxSideDepth = numHops;
            }

        }

        /// <summary>
        /// Finds the first symbol with exactly this name in the name's slot; returns false with
        /// foundItem set to null when there is none. It hashes the bare name, so it reaches only
        /// symbols whose context holds nothing but the name.
        /// </summary>
        public bool FindItem(string itemName, ref ISymbol foundItem)
        {
            
            int         hashVal;
            ISymbol     lastItem;
            bool        success = false;

            //initialize
            foundItem = null;

            hashVal = SALContext.Hash(itemName);
            lastItem = mTable[hashVal];

            if (lastItem != null)
            {
                // The slot head is checked first, then each SideLink in turn, stopping at the
                // first match.
                if (lastItem.SymbolName == itemName)
                {
                    foundItem = lastItem;
                    success = true;
                }
                else
                {
                   while (lastItem.SideLink != null)
                   {
                        lastItem = lastItem.SideLink;
                        if (lastItem.SymbolName == itemName)
                        {
                            foundItem = lastItem;
                            success = true;
                            break;
                        }
                   }
                }
            }

            return (success);

        }
    }
}

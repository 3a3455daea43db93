/*
 * Declares the type vocabulary and the symbol contract of the symbol table. DataType lists
 * built-in value and window types. The DescendantOf attributes on its members form the inheritance
 * graph that DataTypeUtils walks, and the 0x400 bit marks arrays. ISymbol is what SALSymbolTable
 * stores: the table hashes each symbol's GetContext to pick a slot, chains colliding symbols
 * through SideLink and matches lookups against SymbolName.
 */
namespace Elmerio.Sal.SymbolTable
{
    /// <summary>
    /// Values are explicit and not in numeric order; base types run from 0 to 90, so the 0x400
    /// array bit never overlaps them. Members without DescendantOf have no ancestors, so
    /// IsDescendantOf is true for them only against themselves.
    /// </summary>
    public enum DataType
    {
        TypeObject = 0,
        [DescendantOf(DataType.TypeObject)]
        TypeResource = 19,
        [DescendantOf(DataType.TypeObject)]
        TypeAnyMenu = 20,
        [DescendantOf(DataType.TypeObject)]
        TypeNothing = 21,
        TypeDate = 1,
        TypeBoolean = 2,
        TypeReportBindString = 3,
        TypeAnyLongString = 4,
        TypeDateNative = 5,
        TypeFileHandle = 6,
        TypeClassDefault = 7,
        TypeUndefinedReturn = 8,
        TypeActiveX = 9,
        TypeVariant = 10,
        TypeInterface = 11,
        TypeContextMenu = 12,
        TypeUnknownControl = 13,
        TypeNoneVoid = 14,
        TypeBinary = 15,
        TypeMessageable = 16,
        TypeStringOrBinary = 17,
        TypeMessageReturn = 18,



        TypeAnyNum = 22,
        [DescendantOf(DataType.TypeAnyNum)]
        TypeLong = 23,
        [DescendantOf(DataType.TypeAnyNum)]
        TypeInteger = 24,
        /// <summary>
        /// Listed under TypeAnyNum, so a tree node passes any check for a numeric type, as does
        /// TypeMessageParam.
        /// </summary>
        [DescendantOf(DataType.TypeAnyNum)]
        TypeTreeNode = 25,
        [DescendantOf(DataType.TypeAnyNum)]
        TypeDecimal = 26,
        [DescendantOf(DataType.TypeAnyNum)]
        TypeMessageParam = 27,
        TypeAnyNumNative = 28,
        [DescendantOf(DataType.TypeAnyNumNative)]
        TypeLongNative = 29,
        [DescendantOf(DataType.TypeAnyNumNative)]
        TypeDecimalNative = 30,
        TypeString = 31,
        /// <summary>
        /// Both string variants descend from TypeString, not the reverse:
        /// IsDescendantOf(TypeAnyString, TypeString) is true, IsDescendantOf(TypeString,
        /// TypeAnyString) is false.
        /// </summary>
        [DescendantOf(DataType.TypeString)]
        TypeAnyString = 32,
        [DescendantOf(DataType.TypeString)]
        TypeLongString = 33,
        [DescendantOf(DataType.TypeObject)]
        TypeDataObject = 34,
        [DescendantOf(DataType.TypeObject)]
        TypeQuery = 35,
        [DescendantOf(DataType.TypeObject)]
        TypeContext = 36,
        [DescendantOf(DataType.TypeObject)]
        TypeConnection = 37,
        [DescendantOf(DataType.TypeObject)]
        TypeAnyWindow = 38,
        [DescendantOf(DataType.TypeAnyWindow)]
        TypeParentWindow = 39,
        [DescendantOf(DataType.TypeParentWindow)]
        TypeTopLevel = 40,
        [DescendantOf(DataType.TypeTopLevel)]
        TypeMDI = 41,
        [DescendantOf(DataType.TypeTopLevel)]
        TypeForm = 42,
        [DescendantOf(DataType.TypeAnyWindow)]
        TypeWindowHandle = 43,
        [DescendantOf(DataType.TypeForm)]
        TypeSplitterWindow = 44,
        [DescendantOf(DataType.TypeParentWindow)]
        TypeTabPage = 45,
        [DescendantOf(DataType.TypeAnyWindow)]
        TypeTemplate = 46,
        [DescendantOf(DataType.TypeTopLevel)]
        TypeDialogBox = 47,
        [DescendantOf(DataType.TypeAnyWindow)]
        TypeControl = 48,
        [DescendantOf(DataType.TypeControl)]
        TypeButton = 49,
        [DescendantOf(DataType.TypeControl)]
        TypeProgressBar = 50,
        [DescendantOf(DataType.TypeControl)]
        TypeScrollBar = 51,
        [DescendantOf(DataType.TypeControl)]
        TypeTabs = 52,
        [DescendantOf(DataType.TypeControl)]
        TypeListView = 53,
        [DescendantOf(DataType.TypeControl)]
        TypeMonthCalendar = 54,
        [DescendantOf(DataType.TypeControl)]
        TypeQuickReport = 55,
        [DescendantOf(DataType.TypeControl)]
        TypeSplitterBar = 56,
        [DescendantOf(DataType.TypeControl)]
        TypeGraph = 57,
        [DescendantOf(DataType.TypeControl)]
        TypeAnyField = 58,
        [DescendantOf(DataType.TypeAnyField)]
        TypeTextBox = 59,
        [DescendantOf(DataType.TypeAnyField)]
        TypeNumericUpDown = 60,
        [DescendantOf(DataType.TypeAnyField)]
        TypeDateTimePicker = 61,
        [DescendantOf(DataType.TypeAnyField)]
        TypeRichTextBox = 62,
        /// <summary>
        /// TypeAnyCheck, TypeGroupBox, TypeLabel and TypeLine sit directly under TypeAnyWindow
        /// rather than TypeControl, so a check against TypeControl rejects them.
        /// </summary>
        [DescendantOf(DataType.TypeAnyWindow)]
        TypeAnyCheck = 63,
        [DescendantOf(DataType.TypeAnyCheck)]
        TypeCheckBox = 64,
        [DescendantOf(DataType.TypeAnyCheck)]
        TypeOption = 65,
        /// <summary>
        /// Two parents: a grid is both a control and a parent window; TypeParentGrid adds
        /// TypeTopLevel on top of that.
        /// </summary>
        [DescendantOf(DataType.TypeControl)]
        [DescendantOf(DataType.TypeParentWindow)]
        TypeAnyGrid = 66,
        [DescendantOf(DataType.TypeAnyGrid)]
        TypeChildGrid = 67,
        [DescendantOf(DataType.TypeAnyGrid)]
        [DescendantOf(DataType.TypeTopLevel)]
        TypeParentGrid = 68,
        [DescendantOf(DataType.TypeControl)]
        TypeAnyList = 69,
        [DescendantOf(DataType.TypeAnyList)]
        TypeList = 70,
        [DescendantOf(DataType.TypeAnyList)]
        TypeComboBox = 71,
        [DescendantOf(DataType.TypeAnyList)]
        TypeTreeView = 72,
        [DescendantOf(DataType.TypeAnyList)]
        TypeVisList = 73,
        [DescendantOf(DataType.TypeAnyList)]
        TypeVisCombo = 74,
        [DescendantOf(DataType.TypeAnyList)]
        TypeDirListBox = 75,
        [DescendantOf(DataType.TypeTreeView)]
        TypeDirTreeListBox = 76,
        [DescendantOf(DataType.TypeAnyList)]
        TypeDriveListBox = 77,
        [DescendantOf(DataType.TypeAnyList)]
        TypeDriveComboBox = 78,
        [DescendantOf(DataType.TypeAnyList)]
        TypeTreeViewDropDown = 79,
        [DescendantOf(DataType.TypeAnyWindow)]
        TypeGroupBox = 80,
        [DescendantOf(DataType.TypeGroupBox)]
        TypeFrame = 81,
        [DescendantOf(DataType.TypeControl)]
        TypeAnyPicture = 82,
        [DescendantOf(DataType.TypeAnyPicture)]
        TypePicture = 83,
        [DescendantOf(DataType.TypeAnyWindow)]
        TypeLabel = 84,
        [DescendantOf(DataType.TypeAnyWindow)]
        TypeLine = 85,
        /// <summary>
        /// Columns count as fields, and so as controls and windows too.
        /// </summary>
        [DescendantOf(DataType.TypeAnyField)]
        TypeColumn = 86,
        [DescendantOf(DataType.TypeColumn)]
        TypeColumnString = 87,
        [DescendantOf(DataType.TypeColumn)]
        TypeColumnDecimal = 88,
        [DescendantOf(DataType.TypeColumn)]
        TypeColumnDateTime = 89,
        [DescendantOf(DataType.TypeColumn)]
        TypeColumnBinary = 90,
        /// <summary>
        /// Flag bit combined with a base type by MacroToTypeEnum; e.g. TypeInteger | TypeArray is
        /// 24 | 0x400 = 1048, which has no named member and carries no DescendantOf attributes.
        /// </summary>
        TypeArray = 0x400
    }

    public interface ISymbol
    {

        /// <summary>
        /// SALSymbolTable.AddItem hashes the returned context to choose the slot, while FindItem
        /// hashes the bare name, so a symbol is found by name only when its context hashes like its
        /// name alone.
        /// </summary>
        SALContext GetContext();
        void LoadSymbols(SALSymbolTable st);
        /// <summary>
        /// Implementations append their argument descriptions to the given list; the shown
        /// functions copy their parsed arguments and constants add none.
        /// </summary>
        void LoadArgInfo( ArgInfoList argInfo );

        /// <summary>
        /// Both shown implementations return false and leave newReference and foundItem as passed.
        /// </summary>
        bool FindItem(string itemName, ref string newReference, ref ISymbol foundItem, ScopeSwitchList scopeList);

        /// <summary>
        /// Matched with == in SALSymbolTable.FindItem, so lookups are case-sensitive.
        /// </summary>
        string SymbolName
        {
            get;
        }

        SymbolType SymbolType
        {
            get;
        }

        /// <summary>
        /// For functions this is the return type.
        /// </summary>
        DataType DataType
        {
            get;
        }

        ISymbol ParentSymbol
        {
            get;
        }

        /// <summary>
        /// Chain link for symbols that share a table slot: AddItem walks it until null and sets it
        /// on the tail, so a new symbol should start with it null.
        /// </summary>
        ISymbol SideLink
        {
            get;
            set;
        }

        /// <summary>
        /// Constants return their stored value; functions return an empty string.
        /// </summary>
        string GetResolvedValue(SALSymbolTable st);

        /// <summary>
        /// In the shown classes this reads and writes the same field as SymbolName, so renaming
        /// after AddItem leaves the symbol in the slot of its old name.
        /// </summary>
        string FullName
        {
            get;
            set;
        }
    }

}

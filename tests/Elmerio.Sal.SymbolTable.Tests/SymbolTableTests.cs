/*
 * Tests the symbol table's single shared instance: exact, case-sensitive lookup, chaining of names
 * in one bucket up to a depth limit, resetting the instance, and loading built-in constants and
 * functions with their types, values, arguments and runtime libraries. Each table test builds its
 * table through NewTable, which clears the shared instance first so that items from one test never
 * reach another. Item and Args are small helpers that build a named function symbol and read its
 * argument list.
 */
using System;
using Xunit;

// SALContext.HashLimit and the ancestry cache are static, so tests must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elmerio.Sal.SymbolTable.Tests
{
    public class SymbolTableTests
    {
        /// <summary>
        /// Only the name is set, which is enough for adding and finding.
        /// </summary>
        private static SALLanguageFunction Item(string name)
        {
            SALLanguageFunction item = new SALLanguageFunction();
            item.Name = name;
            return item;
        }

        private static SALSymbolTable NewTable(int expectedNumberOfItems)
        {
            // Clearing first makes GetSymbolTable build a new, empty table.
            SALSymbolTable.ClearSymbolTable();
            SALSymbolTable table = SALSymbolTable.GetSymbolTable();
            table.Initialize(expectedNumberOfItems);
            return table;
        }

        [Fact]
        public void FindsAddedItemsByExactName()
        {
            SALSymbolTable table = NewTable(10);
            SALLanguageFunction alpha = Item("Alpha");
            table.AddItem(alpha);
            table.AddItem(Item("Beta"));

            ISymbol found = null;
            Assert.True(table.FindItem("Alpha", ref found));
            Assert.Same(alpha, found);

            // Seeding found with a value shows that a failed lookup resets it to null. "alpha"
            // differs from "Alpha" only in case, so lookup is case-sensitive.
            found = alpha;
            Assert.False(table.FindItem("alpha", ref found));
            Assert.Null(found);
        }

        [Fact]
        public void OneBucketChainsEveryItemUpToTheDepthLimit()
        {
            // A negative expected count leaves the table with one bucket, so every name chains in
            // that bucket. F0, then F1 through F98, then a second F0 makes 100 entries, and the
            // next add throws.
            SALSymbolTable table = NewTable(-999);
            SALLanguageFunction first = Item("F0");
            table.AddItem(first);
            for (int i = 1; i < 99; i++)
            {
                table.AddItem(Item("F" + i));
            }
            // A duplicate name is accepted, and lookup still returns the first item added under
            // that name.
            table.AddItem(Item("F0"));

            ISymbol found = null;
            Assert.True(table.FindItem("F0", ref found));
            Assert.Same(first, found);
            Assert.True(table.FindItem("F98", ref found));
            Assert.Equal("F98", found.SymbolName);

            Exception ex = Assert.Throws<Exception>(() => table.AddItem(Item("F100")));
            Assert.Equal("Maximum sideways depth exceeded in symbol table", ex.Message);
        }

        [Fact]
        public void GetSymbolTableKeepsOneTableUntilCleared()
        {
            SALSymbolTable table = SALSymbolTable.GetSymbolTable();
            Assert.Same(table, SALSymbolTable.GetSymbolTable());
            SALSymbolTable.ClearSymbolTable();
            Assert.NotSame(table, SALSymbolTable.GetSymbolTable());
        }

        [Fact]
        public void LoadsBuiltInConstants()
        {
            SALSymbolTable table = NewTable(100);
            Assert.True(table.LoadSALConstants());

            ISymbol found = null;
            Assert.True(table.FindItem("TRUE", ref found));
            Assert.Equal(SymbolType.ConstantSymbol, found.SymbolType);
            Assert.Equal(DataType.TypeBoolean, found.DataType);
            // Resolved values come back as strings, and TRUE resolves to "1".
            Assert.Equal("1", found.GetResolvedValue(table));

            Assert.True(table.FindItem("MB_YesNo", ref found));
            Assert.Equal(DataType.TypeDecimalNative, found.DataType);
            Assert.Equal("4", found.GetResolvedValue(table));

            // FullName and SymbolName reflect the same name, so setting one changes what the other
            // reports.
            found.FullName = "MB_Custom";
            Assert.Equal("MB_Custom", found.SymbolName);

            Assert.False(table.FindItem("true", ref found));
        }

        private static ArgInfoList Args(ISymbol fcn)
        {
            ArgInfoList args = new ArgInfoList();
            fcn.LoadArgInfo(args);
            return args;
        }

        [Fact]
        public void LoadsBuiltInFunctionsWithTheirRuntimeMapping()
        {
            SALSymbolTable table = NewTable(100);
            Assert.True(table.LoadSALFunctions());

            ISymbol found = null;
            Assert.True(table.FindItem("SalMessageBox", ref found));
            SALLanguageFunction box = Assert.IsType<SALLanguageFunction>(found);
            Assert.Equal(SymbolType.FunctionSymbol, box.SymbolType);
            Assert.Equal(DataType.TypeAnyNum, box.ReturnType);
            Assert.Equal("Elmerio.Cougar.SalWindows", box.WpfRuntimeLibrary);
            // The lists are compared element by element, so the test expects FcnArgInfo to compare
            // by argument type and by-reference flag.
            Assert.Equal(new[]
                {
                    new FcnArgInfo(DataType.TypeString, false),
                    new FcnArgInfo(DataType.TypeString, false),
                    new FcnArgInfo(DataType.TypeAnyNum, false),
                    new FcnArgInfo(DataType.TypeContext, false)
                }, Args(box));

            Assert.True(table.FindItem("SalStrTokenize", ref found));
            ArgInfoList tokenizeArgs = Args(found);
            // An array parameter combines flags, so a string array is TypeString | TypeArray. The
            // last argument of SalStrTokenize is passed by reference.
            Assert.Equal(new FcnArgInfo(DataType.TypeString | DataType.TypeArray, true), tokenizeArgs[tokenizeArgs.Count - 1]);
            SALLanguageFunction tokenize = (SALLanguageFunction)found;
            // For this function the WPF library is the same as RuntimeLibrary, while SalMessageBox
            // and SalReportPrint name WPF libraries of their own.
            Assert.Equal(tokenize.RuntimeLibrary, tokenize.WpfRuntimeLibrary);

            Assert.True(table.FindItem("SalReportPrint", ref found));
            Assert.Equal("Elmerio.TD.Wpf.SalReport", ((SALLanguageFunction)found).WpfRuntimeLibrary);

            Assert.True(table.FindItem("SalDDEStartSession", ref found));
            // An unimplemented function is still found by name, but it reports Implemented as
            // false and has no arguments.
            Assert.False(((SALLanguageFunction)found).Implemented);
            Assert.Empty(Args(found));

            found.FullName = "SalDDEStartSessionEx";
            Assert.Equal("SalDDEStartSessionEx", found.SymbolName);
        }
    }
}

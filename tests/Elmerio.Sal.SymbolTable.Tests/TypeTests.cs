/*
 * Checks how MacroToTypeEnum turns short codes and readable type names into DataType flags, and
 * how DataTypeUtils answers ancestry and window-type questions.
 */
using Xunit;

namespace Elmerio.Sal.SymbolTable.Tests
{
    public class TypeTests
    {
        [Theory]
        [InlineData("STR", DataType.TypeString)]
        [InlineData("Date/Time", DataType.TypeDate)]
        [InlineData("Window Handle", DataType.TypeAnyWindow)]
        [InlineData("STRARRAY", DataType.TypeString | DataType.TypeArray)]
        [InlineData("ARRAY", DataType.TypeArray)]
        [InlineData("XYZ", DataType.TypeObject)]
        public void MacroToTypeEnumTranslatesCodesAndNames(string code, DataType expected)
        {
            // Short codes and spelled-out names both translate, "STRARRAY" combines string and
            // array, and unknown text such as "XYZ" falls back to TypeObject.
            Assert.Equal(expected, SALSymbolTable.MacroToTypeEnum(code));
        }

        [Fact]
        public void AncestryFollowsEveryParent()
        {
            // TypeParentGrid counts as a descendant of both TypeTopLevel and TypeControl, so every
            // parent is followed, and a type counts as a descendant of itself.
            Assert.True(DataTypeUtils.IsDescendantOf(DataType.TypeParentGrid, DataType.TypeTopLevel));
            Assert.True(DataTypeUtils.IsDescendantOf(DataType.TypeParentGrid, DataType.TypeControl));
            Assert.True(DataTypeUtils.IsDescendantOf(DataType.TypeDate, DataType.TypeDate));
            Assert.False(DataTypeUtils.IsDescendantOf(DataType.TypeDate, DataType.TypeObject));
            Assert.True(DataTypeUtils.IsWindowType(DataType.TypeMDI));
            Assert.False(DataTypeUtils.IsWindowType(DataType.TypeString));
        }
    }
}

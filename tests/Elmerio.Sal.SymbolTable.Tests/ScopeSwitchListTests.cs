/*
 * Checks that ScopeSwitchList keeps its entries in position order, with the switch type and scope
 * name of each entry.
 */
using Xunit;

namespace Elmerio.Sal.SymbolTable.Tests
{
    public class ScopeSwitchListTests
    {
        [Fact]
        public void AddAndInsertKeepOrderTypesAndNames()
        {
            ScopeSwitchList list = new ScopeSwitchList();
            list.Add(ScopeSwitchType.ToGlobal);
            list.Add(ScopeSwitchType.ToDirectForm, "frmMain");
            // Inserting at 0 pushes the two earlier entries down one place.
            list.Insert(0, ScopeSwitchType.ToObject, "clsItem");

            Assert.Equal(3, list.Count);
            Assert.Equal(ScopeSwitchType.ToObject, list[0].SwitchType);
            Assert.Equal("clsItem", list[0].ScopeName);
            Assert.Equal(ScopeSwitchType.ToGlobal, list[1].SwitchType);
            // Add without a scope name stores an empty string, not null.
            Assert.Equal("", list[1].ScopeName);
            Assert.Equal(ScopeSwitchType.ToDirectForm, list[2].SwitchType);
            Assert.Equal("frmMain", list[2].ScopeName);
        }
    }
}

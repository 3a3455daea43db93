using System.Collections.Generic;

namespace Elmerio.Sal.SymbolTable
{
    /// <summary>
    /// specialized list used to keep a list of scope switch objects similar to a stack
    /// </summary>
    public class ScopeSwitchList : List<ScopeSwitchInfo>
    {

        /// <summary>
        /// Wraps the switch type with an empty scope name and appends it, so the newest switch is
        /// the last element.
        /// </summary>
        public void Add(ScopeSwitchType newSwitchType)
        {

            ScopeSwitchInfo newSwitchInfo = new ScopeSwitchInfo(newSwitchType);
            this.Add(newSwitchInfo);

        }

        public void Add(ScopeSwitchType newSwitchType, string newScopeName)
        {

            ScopeSwitchInfo newSwitchInfo = new ScopeSwitchInfo(newSwitchType, newScopeName);
            this.Add(newSwitchInfo);

        }

        /// <summary>
        /// idx must lie between 0 and Count inclusive, as List.Insert requires.
        /// </summary>
        public void Insert(int idx, ScopeSwitchType newSwitchType, string newScopeName)
        {

            ScopeSwitchInfo newSwitchInfo = new ScopeSwitchInfo(newSwitchType, newScopeName);
            this.Insert(idx, newSwitchInfo);

        }

    }

}

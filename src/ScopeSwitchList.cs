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

            this.Add(new ScopeSwitchInfo(newSwitchType));

        }

        public void Add(ScopeSwitchType newSwitchType, string newScopeName)
        {

            this.Add(new ScopeSwitchInfo(newSwitchType, newScopeName));

        }

        /// <summary>
        /// idx must lie between 0 and Count inclusive, as List.Insert requires.
        /// </summary>
        public void Insert(int idx, ScopeSwitchType newSwitchType, string newScopeName)
        {

            this.Insert(idx, new ScopeSwitchInfo(newSwitchType, newScopeName));

        }

    }

}

/*
 * Answers whether one DataType inherits from another, using the DescendantOf attributes on
 * DataType members as the inheritance graph. IsDescendantOf gathers each queried type's full
 * ancestor set once by reflection and caches it in a static dictionary, so later checks are just
 * an array search.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

namespace Elmerio.Sal.SymbolTable
{
    /// <summary>
    /// Indicates which types this type is a descendant of, if any.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple=true)]
    public class DescendantOfAttribute : Attribute
    {
        private DataType mParent;

        /// <summary>
        /// AllowMultiple lets a member name several parents, as TypeAnyGrid does with TypeControl
        /// and TypeParentWindow.
        /// </summary>
        public DescendantOfAttribute(DataType parent)
        {
            this.Parent = parent;
        }

        public DataType Parent
        {
            get { return this.mParent; }
            set { this.mParent = value; }
        }

    }

    public static class DataTypeUtils
    {
        
        /// <summary>
        /// Keyed by the queried type; holds every ancestor, not only direct parents, and never the
        /// type itself.
        /// </summary>
        static IDictionary<DataType, DataType[]> descMap = new Dictionary<DataType, DataType[]>();

        public static bool IsWindowType(DataType dataType)
        {
            return IsDescendantOf(dataType, DataType.TypeAnyWindow);
        }

        public static bool IsDescendantOf(DataType dType, DataType pType)
        {
            // A type counts as its own descendant, so IsWindowType(TypeAnyWindow) is true.
            if (dType == pType)
                return true;

            DataType[] ancestors;
            if(!descMap.TryGetValue(dType, out ancestors))
            {
                List<DataType> parents = new List<DataType>();
                FindParents(dType, parents);
                ancestors = parents.ToArray();
                descMap[dType] = ancestors;
            }
            return Array.IndexOf(ancestors, pType) != -1;
        }

        /// <summary>
        /// Depth-first walk: for TypeFrame it adds TypeGroupBox, then TypeAnyWindow, then
        /// TypeObject. A parent already listed is skipped along with its ancestors, so paths that
        /// meet again add nothing twice.
        /// </summary>
        private static void FindParents(DataType dType, IList<DataType> parents)
        {
            DescendantOfAttribute[] attributes =
                typeof(DataType).GetField(dType.ToString()).GetCustomAttributes(typeof(DescendantOfAttribute), false) as DescendantOfAttribute[];
            if(attributes != null)
            {
                foreach(DescendantOfAttribute attribute in attributes)
                {
                    if(!parents.Contains(attribute.Parent))
                    {
                        parents.Add(attribute.Parent);
                        FindParents(attribute.Parent, parents);
                    }
                }
            }
        }
    }
}

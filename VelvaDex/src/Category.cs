/*
 * A named tree node that is itself an observable collection of child categories, plus a Children
 * property of the same type.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace VelvaDex
{
    public class Category : ObservableCollection<Category>
    {
        public Category()
        {
        }

        public Category(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public Category Children { get; set; }
    }
}

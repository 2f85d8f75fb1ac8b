using System.Linq;
using GarmeNix.Responses;

namespace GarmeNix.Helpers
{
    /// <summary>The account categories the tree can open at: its folders' names, lower-cased, in the login's order.</summary>
    public static class CategoryReference
    {
        public static string[] AccountCategoryListStrings() => Account.GetFolders().Select(folder => folder.Value.ToLower()).ToArray();
    }
}

/*
 * Wraps one integer category as an object; IgnoreReason builds its named reasons on it.
 */
namespace Mitano.Common
{
    public class LogCategory
    {
        #region Constant
        public const int None = 0;
        #endregion/Constant

        /// <summary>
        /// The assigned category.  Default is None (this class alone).
        /// </summary>
        public int Category
        {
            get;
            set;
        }

        public LogCategory()
        { 
        }

        public LogCategory(int Category)
        {
            this.Category = Category;
        }

        /// <summary>
        /// Returns "None" for every value; IgnoreReason supplies names through its own ToString.
        /// </summary>
        public static string ToString(int Category)
        {
            return "None";
        }

        public static LogCategory Value(int Category)
        {
            return new LogCategory(Category);
        }
    }
}

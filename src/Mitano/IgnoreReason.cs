/*
 * Defines the bit values for why a file was logged, copied or skipped, and shared instances naming
 * each decision. The constants are distinct powers of two, so App.LogSettings can hold any mix of
 * them as a mask.
 */
using Mitano.Common;

namespace Mitano
{
    public class IgnoreReason : LogCategory
    {
        #region Constant
        public const int Success = 1;
        public const int Extension = 2;
        public const int FolderDepth = 4;
        public const int FileNotFound = 8;
        public const int Size = 16;
        public const int Path = 32;
        public const int Ignored = 64;
        public const int Current = 128;
        #endregion/Constant

        #region Decision
        /// <summary>
        /// DotFile and Merge share the Ignored bit, so they log under the same category and name.
        /// </summary>
        public static readonly IgnoreReason DotFile = new IgnoreReason(Ignored);
        public static readonly IgnoreReason ExtDisabled = new IgnoreReason(Extension);
        public static readonly IgnoreReason PathDisabled = new IgnoreReason(Path);
        public static readonly IgnoreReason NotFound = new IgnoreReason(FileNotFound);
        public static readonly IgnoreReason TooDeep = new IgnoreReason(FolderDepth);
        public static readonly IgnoreReason Unchanged = new IgnoreReason(Current);
        public static readonly IgnoreReason FileSize = new IgnoreReason(Size);
        public static readonly IgnoreReason Merge = new IgnoreReason(Ignored);
        /// <summary>
        /// Copy has category 0, which matches no LogSettings bit and prints as "None".
        /// </summary>
        public static readonly IgnoreReason Copy = new IgnoreReason(None);
        #endregion/Decision

        public IgnoreReason(int Category)
        {
            this.Category = Category;
        }

        /// <summary>
        /// Hides the base factory so that callers get an IgnoreReason back.
        /// </summary>
        public new static IgnoreReason Value(int Category)
        {
            return new IgnoreReason(Category);
        }

        public override string ToString()
        {
            // Matches one bit value exactly, so a combined value such as 3 falls to "None".
            switch (Category)
            {
                case Success: return "Success";
                case Extension: return "Extension";
                case FolderDepth: return "Folder depth";
                case FileNotFound: return "File not found";
                case Size: return "Size";
                case Path: return "Path";
                case Ignored: return "Ignored";
                case Current: return "Current";
                default: return "None";
            }
        }
    }
}

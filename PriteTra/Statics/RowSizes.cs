/*
 * Holds three fixed row heights as doubles, with int properties that convert each double on every
 * read.
 */
namespace PriteTra.Statics
{
    public static class RowSizes
    {
        public static readonly double LargeRowHeightDouble = 60;
        public static readonly double MediumRowHeightDouble = 44;
        public static readonly double SmallRowHeightDouble = 30;

        /// <summary>
        /// The cast truncates toward zero, so 60 gives 60, and a height such as 44.7 would give 44.
        /// </summary>
        public static int LargeRowHeightInt
        {
            get { return (int)RowSizes.LargeRowHeightDouble;  }
        }

        public static int MediumRowHeightInt
        {
            get { return (int)RowSizes.MediumRowHeightDouble; }
        }

        public static int SmallRowHeightInt
        {
            get { return (int)RowSizes.SmallRowHeightDouble; }
        }
    }
}

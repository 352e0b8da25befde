/*
 * Stores a separate radius for each of the four corners of a rounded shape. All is a shorthand:
 * reading it gives the shared value, and writing it sets every corner.
 */
namespace UserControls.Utility
{
    public class CornerRadius
    {
        public int All
        {
            get
            {
                if (TopLeft == TopRight && TopRight == BottomLeft && BottomLeft == BottomRight)
                {
                    return TopLeft;
                }

                // -1 means the corners differ. For example, radii of 4, 4, 4 and 6 read as -1.
                return -1;
            }

            set
            {
                BottomLeft = BottomRight = TopRight = TopLeft = value;
            }
        }
        public int TopLeft { get; set; }
        public int TopRight { get; set; }
        public int BottomLeft { get; set; }
        public int BottomRight { get; set; }

        private void SetAll()
        {
            if (TopLeft == TopRight && TopRight == BottomLeft && BottomLeft == BottomRight)
            {
                All = TopLeft;
            }
            else
            {
                All = -1;
            }

        }
    }
}

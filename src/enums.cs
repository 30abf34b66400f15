/*
 * Enumerations for a corner origin, a page status, a book display mode and a current sheet.
 */
namespace PhotoBook
{
    public enum CornerOrigin
    {

        /// <summary>
        /// The four values act as two bits: bit 0 is set for the right-hand corners and bit 1 for
        /// the bottom ones, so 0x03 combines both.
        /// </summary>
        TopLeft = 0x00,

        TopRight = 0x01,

        BottomLeft = 0x02,

        BottomRight = 0x03//右下
    };

    public enum PageStatus
    {
        None, Dragging, DraggingWithoutCapture, DropAnimation, TurnAnimation
    }

    public enum BookDisplayMode
    {
        Normal, ZoomOnPage
    }

    public enum BookCurrentPage
    {
        LeftSheet, RightSheet
    }
}

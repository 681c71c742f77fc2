/*
 * Builds a closed GDI+ outline of a rectangle shrunk by an inset on every side, with four
 * quarter-circle corners of one shared diameter and straight edges only where the corners leave
 * room.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BriroLin
{
    class Drawing
    {
        // gets a path suitable for a rounded-corner rectangle.
        public static GraphicsPath GetRoundedRectangle(Rectangle rect, int insetSize)
        {
            // Diameter is capped at 18, by the inset height and by half the inset width. Example: a
            // 100x30 rect with inset 2 gives min(25, min(18, 48)) = 18.
            int cornerDiameter = Math.Min(rect.Height - insetSize * 2 - 1, Math.Min(18, (rect.Width - insetSize) / 2 - 1));
            // Small or heavily inset rectangles give a zero or negative diameter, e.g. a 10x5 rect
            // with inset 2 gives 5-4-1 = 0, so it is raised to 1.
            if( cornerDiameter <= 0)
            {
                cornerDiameter = 1;
            }
            
            GraphicsPath path = new GraphicsPath();
            // Rectangle.Right and Bottom lie one past the last pixel, hence the extra -1 on those
            // edges.
            int topLeftX = rect.Left + insetSize, topLeftY = rect.Top + insetSize;
            int topRightX = rect.Right - insetSize - 1, topRightY = rect.Top + insetSize;
            int bottomRightX = rect.Right - insetSize - 1, bottomRightY = rect.Bottom - insetSize - 1;
            int bottomLeftX = rect.Left + insetSize, bottomLeftY = rect.Bottom - insetSize - 1;
            int cornerTop = topLeftY + cornerDiameter;
            int cornerBottom = bottomLeftY - cornerDiameter / 2;
            // A straight edge is skipped when the corners leave no room for it; GraphicsPath still
            // joins each new segment to the previous point, so the outline stays connected.
            if (cornerTop < cornerBottom)
            {
                path.AddLine(topLeftX, topLeftY + cornerDiameter, topLeftX, bottomLeftY - cornerDiameter / 2);
            }
            // GDI+ angles run clockwise from the x-axis: 180 starts the top-left corner, then 270,
            // 0 and 90 for the other corners.
            path.AddArc(topLeftX, topLeftY, cornerDiameter, cornerDiameter, 180, 90);
            int cornerStart = topLeftX + cornerDiameter;
            int cornerEnd = topRightX - cornerDiameter;
            if (cornerStart < cornerEnd)
            {
                path.AddLine(topLeftX + cornerDiameter, topLeftY, topRightX - cornerDiameter, topRightY);
            }
            path.AddArc(topRightX - cornerDiameter, topRightY, cornerDiameter, cornerDiameter, 270, 90);
            if (cornerTop < cornerBottom)
            {
                path.AddLine(topRightX, topRightY + cornerDiameter, bottomRightX, bottomRightY - cornerDiameter / 2);
            }
            path.AddArc(bottomRightX - cornerDiameter, bottomRightY - cornerDiameter, cornerDiameter, cornerDiameter, 0, 90);
            if (cornerStart < cornerEnd)
            {
                path.AddLine(bottomRightX - cornerDiameter, bottomRightY, bottomLeftX + cornerDiameter, bottomLeftY);
            }
            path.AddArc(bottomLeftX, bottomLeftY - cornerDiameter, cornerDiameter, cornerDiameter, 90, 90);            
            path.CloseFigure();

            // The method keeps no reference to the path, so the caller owns and disposes it.
            return path;
        }

    }
}

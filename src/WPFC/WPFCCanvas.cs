/*
 * Supplies a Canvas type whose rendering adds nothing beyond the base Canvas drawing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFC
{
    public class WPFCCanvas : Canvas
    {
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
        }
    }
}

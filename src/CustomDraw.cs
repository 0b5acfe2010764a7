/*
 * Draws one line of text once, during construction, so it must be constructed again every frame to
 * stay visible.
 */
using System;
using System.Drawing;

using GTA;

namespace JobsV
{
    public class CustomDraw
    {
        public CustomDraw(String text, int x, int y, Color color, GTA.Font font, float size)
        {
            // x divides the screen width rather than giving a position. If UI.WIDTH is 1280, an x
            // of 4 puts the text at 320. An x of 0 makes the checked cast throw OverflowException.
            UIText uiText = new UIText(text, new Point(checked((int)Math.Round(UI.WIDTH / (double)x)), y), size, color, font, false);
            {
                uiText.Draw();
            }

        }       
    }
}

// Stand-in for the script hook's script base class, game and screen calls. The host raises the
// events; the screen is the host's console and its record of what each frame draws.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ScriptHookVDotNet;

namespace GTA
{
    /// <summary>A script the hook creates and then drives with Tick, KeyDown and KeyUp.</summary>
    public abstract class Script : IDisposable
    {
        public event EventHandler Tick;

        public event KeyEventHandler KeyDown;

        public event KeyEventHandler KeyUp;

        /// <summary>Time does not pass here while a script waits, so this returns at once.</summary>
        public static void Wait(int milliseconds) { }

        /// <summary>Lets the script clean up; the host keeps raising its events.</summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }

        internal void RaiseTick()
        {
            if (Tick != null) Tick(this, EventArgs.Empty);
        }

        internal void RaiseKey(Keys key)
        {
            if (KeyDown != null) KeyDown(this, new KeyEventArgs(key));
            if (KeyUp != null) KeyUp(this, new KeyEventArgs(key));
        }
    }

    public static class Game
    {
        public static Player Player
        {
            get { return Host.Current.Player; }
        }

        public static void FadeScreenOut(int time) { }

        public static void FadeScreenIn(int time) { }
    }

    public enum Font { ChaletLondon = 0, ChaletComprimeCologne = 4 }

    public static class UI
    {
        public const int WIDTH = 1280;

        public static void Notify(string message)
        {
            Host.Current.Out.WriteLine("[notify] " + message);
        }

        /// <summary>Printed only when it differs from the subtitle on screen.</summary>
        public static void ShowSubtitle(string message)
        {
            if (message == Host.Current.Subtitle) return;
            Host.Current.Subtitle = message;
            Host.Current.Out.WriteLine("[subtitle] " + message);
        }
    }

    public class UIText
    {
        readonly string caption;
        readonly Point position;

        public UIText(string caption, Point position, float scale, Color color, Font font, bool centered)
        {
            this.caption = caption;
            this.position = position;
        }

        public void Draw()
        {
            Host.Current.Frame.Add(string.Format(CultureInfo.InvariantCulture, "text \"{0}\" at {1} {2}", caption, position.X, position.Y));
        }
    }
}

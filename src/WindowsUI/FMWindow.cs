using System.Windows.Input;

namespace WindowsUI
{
    /*
     *  FMWindow holds what the client's windows share; appKeyGetter is told
     *  when a modal window closes, so that it gives up the keyboard focus it held.
     */
    public static class FMWindow
    {
        public static readonly KeyGetter appKeyGetter = new KeyGetter();

        public class KeyGetter
        {
            public void WillCloseModalWindow()
            {
                Keyboard.ClearFocus();
            }
        }
    }
}

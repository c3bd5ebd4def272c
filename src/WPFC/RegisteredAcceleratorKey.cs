/*
 * Records one keyboard accelerator as a modifier, a key, a command ID and a target window handle.
 * The sequential layout keeps the fields in their declared order in memory.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace WPFC
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct RegisteredAcceleratorKey
    {
        public System.Int32 mModifierKey;
        public System.Windows.Input.Key mAcceleratorKey;
        public System.Int32 mCommandID;
        /// <summary>
        /// This is a raw window handle; the struct does not own the window.
        /// </summary>
        unsafe public HWND__ *mHwnd;

        unsafe public RegisteredAcceleratorKey(System.Int32 modifier, System.Windows.Input.Key key, System.Int32 cmd, HWND__ *hwnd)
        {
            mModifierKey = modifier;
            mAcceleratorKey = key;
            mCommandID = cmd;
            mHwnd = hwnd;
        }
    }
}

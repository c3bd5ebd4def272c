// The module's native types and its Module1 are one thing each, in namespace Interop;
// most files name them without it.
global using HWND__ = Interop.HWND__;
global using CWnd = Interop.CWnd;
global using Module1 = Interop.Module1;

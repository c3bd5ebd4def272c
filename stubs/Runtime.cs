// Stand-in for the client's native string, vector and lambda runtime, in the layout the module reads:
// a string block (unistring, std's NativeStringBlock) is 24 bytes whose first field holds the address
// of its null-terminated UTF-16 characters, null for none; a vector (NativeArrayView, NativeBoolArray)
// keeps 32-bit begin and end addresses and, for bools, its size at byte 12; a lambda block keeps its
// native function at its start, then the arguments it is called with.
using System;
using System.Runtime.InteropServices;
using std;
using Veltevia;

namespace Interop
{
    internal unsafe delegate void NativeLambda(int x, int y, double value);

    internal static unsafe partial class Module1
    {
        public static void CopyUnistring(unistring* to, unistring* from)
        {
            CopyStringBlock((NativeStringBlock*)to, (NativeStringBlock*)from);
        }

        public static void DestroyUnistring(unistring* block)
        {
            DestroyStringBlock((NativeStringBlock*)block);
        }

        public static void CopyStringBlock(NativeStringBlock* to, NativeStringBlock* from)
        {
            char* chars = *(char**)from;
            *(char**)to = chars == null ? null : (char*)Marshal.StringToHGlobalUni(new string(chars));
        }

        public static void DestroyStringBlock(NativeStringBlock* block)
        {
            Marshal.FreeHGlobal((IntPtr)(*(char**)block));
            *(char**)block = null;
        }

        public static char* GetStringBlockChars(NativeStringBlock* block)
        {
            return *(char**)block;
        }

        // Native string blocks holding the texts, one after another; a null text gives an empty block
        public static unistring* NewUnistrings(params string[] texts)
        {
            char** blocks = (char**)Marshal.AllocHGlobal(texts.Length * sizeof(unistring));
            for (int i = 0; i < texts.Length; i++)
                *(char**)((byte*)blocks + i * sizeof(unistring)) = (char*)Marshal.StringToHGlobalUni(texts[i]);
            return (unistring*)blocks;
        }

        public static void CopyStringVector(NativeArrayView* to, NativeArrayView* from)
        {
            int first = *(int*)from;
            int size = *((int*)from + 1) - first;
            int copy = (int)Marshal.AllocHGlobal(size);
            for (int offset = 0; offset < size; offset += sizeof(NativeStringBlock))
                CopyStringBlock((NativeStringBlock*)(copy + offset), (NativeStringBlock*)(first + offset));
            *(int*)to = copy;
            *((int*)to + 1) = copy + size;
            *((int*)to + 2) = copy + size;
        }

        public static void DestroyStringVector(NativeArrayView* vector)
        {
            int first = *(int*)vector;
            for (int offset = 0; first + offset < *((int*)vector + 1); offset += sizeof(NativeStringBlock))
                DestroyStringBlock((NativeStringBlock*)(first + offset));
            Marshal.FreeHGlobal((IntPtr)first);
            *(int*)vector = *((int*)vector + 1) = *((int*)vector + 2) = 0;
        }

        public static bool GetBoolAt(NativeBoolArray* vector, uint index)
        {
            uint* words = (uint*)*(int*)vector;
            return (words[index >> 5] >> (int)(index & 31) & 1) != 0;
        }

        public static void delete(void* pointer)
        {
            Marshal.FreeHGlobal((IntPtr)pointer);
        }

        public static void delete(void* pointer, uint size)
        {
            Marshal.FreeHGlobal((IntPtr)pointer);
        }

        public static NativeLambda GetLambdaFunction(NativeHandle* lambda)
        {
            return Marshal.GetDelegateForFunctionPointer<NativeLambda>((IntPtr)(*(int*)lambda));
        }

        public static void ReleaseLambda(NativeHandle* lambda)
        {
            *(int*)lambda = 0;
        }
    }
}

/*
 * Wraps native model, error, scripting and HUD objects in managed classes that implement the
 * WindowsUI interfaces, and each class keeps the native pointer given to its constructor. Several
 * classes only store that pointer. The scripting wrappers also return it through a getter, so a
 * caller holding the managed object can get back to the native one. ValidatePin and ClosingWindow
 * pass work on to native code. ManagedError deletes its native error when disposed, while the HUD
 * wrapper only drops its pointer when disconnected.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using std;
using System.Security.Permissions;
using System.Security;
using System.Windows.Media.Converters;
using msclr.interop;
using System.Windows.Interop;
using Veltevia;
using System.Windows;
using WindowsUI.Scripting;
using WindowsUI;

#region AutoImportModelInterop
internal class AutoImportModelInterop : IAutoImportManagedModelWrapper
{
	private unsafe IAutoImportModelWrapper* mNativeModel;

	public unsafe AutoImportModelInterop(IAutoImportModelWrapper* model)
	{
		mNativeModel = model;
	}
}
#endregion
#region CalcModelInterop
internal class CalcModelInterop : ICalcModel
{
	private unsafe ICalculationModel* m_pCalcMixedModel;
	private int mCompletionIndexOffset;

	public unsafe CalcModelInterop(ICalculationModel* model)
	{
		m_pCalcMixedModel = model;
	}
}
#endregion
#region ManagedError
internal partial class ManagedError : WindowsUI.IError, IDisposable
{
	private unsafe IError* m_pError;

	private void __dtor()
	{
		__finalize();
	}

	private unsafe void __finalize()
	{
		// Deletes the native error this wrapper was given, so the wrapper owns it from
		// construction onward.
		Module1.delete(m_pError);
		// Cleared after deletion so the field no longer holds the freed address.
		m_pError = null;
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Both branches run the same cleanup, so the native error is deleted whether the call
		// comes from Dispose() or from the finalization path.
		if (disposing)
			__finalize();
		else
			__finalize();
	}

	public void Dispose()
	{
		Dispose(true);
		// The native error is already deleted at this point, so the finalizer run is skipped.
		GC.SuppressFinalize(this);
	}

	public unsafe ManagedError(IError* pError)
	{
		m_pError = pError;
	}
}
#endregion
#region ManagedScriptNode
internal class ManagedScriptNode : WindowsUI.Scripting.IScriptNode
{
	private unsafe IScriptNode* m_pScriptNode;

	/// <summary>
	/// Returns the same pointer the constructor received, so code that gets this managed node back
	/// can unwrap it to the native node.
	/// </summary>
	public unsafe IScriptNode* GetNode()
	{
		return m_pScriptNode;
	}

	public unsafe ManagedScriptNode(IScriptNode* pScriptNode)
	{
		m_pScriptNode = pScriptNode;
	}
}
#endregion
#region ManagedScriptView
internal class ManagedScriptView : WindowsUI.Scripting.IScriptView
{
	private unsafe IScriptView* m_pScriptView;

	public unsafe IScriptView* GetView()
	{
		return m_pScriptView;
	}

	public unsafe ManagedScriptView(IScriptView* scriptView)
	{
		m_pScriptView = scriptView;
	}
}
#endregion
#region ManagedScriptStepParameter
internal class ManagedScriptStepParameter : WindowsUI.Scripting.IScriptStepParameter
{
	private unsafe IScriptStepParameter* m_pScriptStepParameter;

	public unsafe IScriptStepParameter* GetParameter()
	{
		return m_pScriptStepParameter;
	}

	public unsafe ManagedScriptStepParameter(IScriptStepParameter* scriptStepParam)
	{
		m_pScriptStepParameter = scriptStepParam;
	}
}
#endregion
#region ManagedScriptStep
internal class ManagedScriptStep : WindowsUI.Scripting.IScriptStep
{
	private unsafe IScriptStep* m_pScriptStep;
	/// <summary>
	/// The script pointer is kept alongside the step pointer; both come from the constructor
	/// unchanged.
	/// </summary>
	private unsafe IScript* m_pScript;

	public unsafe ManagedScriptStep(IScriptStep* scriptStep, IScript* script)
	{
		m_pScriptStep = scriptStep;
		m_pScript = script;
	}
}
#endregion
#region ManagedScript
internal class ManagedScript : WindowsUI.Scripting.IScript
{
	private unsafe IScript* m_pScript;

	public unsafe ManagedScript(IScript* script)
	{
		m_pScript = script;
	}
}
#endregion
#region ScriptingManagedModel
internal class ScriptingManagedModel : IScripting
{
	private unsafe IScriptingModel* m_pScriptingMixedModel;

	public unsafe ScriptingManagedModel(IScriptingModel* model)
	{
		m_pScriptingMixedModel = model;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual unsafe bool ValidatePin(int pin)
	{
		// Pure forwarding: the native model decides whether the pin is valid, and the result is
		// marshaled as a one-byte bool.
		return m_pScriptingMixedModel->ValidatePin(pin);
	}
}
#endregion
#region ManagedWindowModel
internal class ManagedWindowModel : IWindow
{
	private unsafe IWindowModel* m_pWindowModel;

	public unsafe ManagedWindowModel(IWindowModel* model)
	{
		m_pWindowModel = model;
	}
}
#endregion
#region EditWorkspaceManagedModel
internal class EditWorkspaceManagedModel : IEditWorkspaceManagedModel
{
	private unsafe IEditWorkspaceModel* m_pEditWorkspaceMixedModel;

	public unsafe EditWorkspaceManagedModel(IEditWorkspaceModel* model)
	{
		m_pEditWorkspaceMixedModel = model;
	}

	public virtual unsafe void ClosingWindow(IntPtr hwnd, IntPtr hwndToFocus)
	{
		// Uses neither the workspace model nor any field; the two window handles are turned into
		// native window pointers and passed straight to the native focus-restore routine.
		Module1.RestoreFocus((HWND__*) hwnd.ToPointer(), (HWND__*) hwndToFocus.ToPointer());
	}
}
#endregion
#region ManagedSearchResult
internal class ManagedSearchResult : WindowsUI.Scripting.ISearchResult
{
	private unsafe ISearchResult* m_pResult;

	public unsafe ISearchResult* GetResult()
	{
		return m_pResult;
	}

	public unsafe ManagedSearchResult(ISearchResult* result)
	{
		m_pResult = result;
	}
}
#endregion
#region ManagedTextRun
internal class ManagedTextRun : WindowsUI.Scripting.ITextRun
{
	private unsafe ITextRun* m_pRun;

	public unsafe ITextRun* GetRun()
	{
		return m_pRun;
	}

	public unsafe ManagedTextRun(ITextRun* run)
	{
		m_pRun = run;
	}
}
#endregion
#region ManagedHUDContextInterop
internal class ManagedHUDContextInterop : IManagedHUDContext, IDisposable
{
	private unsafe ClientUI_ButtonBar.HUDContext* mCppWrapper;

	private void __dtor()
	{
	}

	public unsafe void Disconnect()
	{
		// Only drops the reference. The HUD context itself is not freed here or in either Dispose
		// overload.
		mCppWrapper = null;
	}

	/// <summary>
	/// Empty because this wrapper releases nothing. Calling Disconnect is the only way the pointer
	/// gets cleared.
	/// </summary>
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	public unsafe ManagedHUDContextInterop(ClientUI_ButtonBar.HUDContext* contextHUD)
	{
		mCppWrapper = contextHUD;
	}
}
#endregion

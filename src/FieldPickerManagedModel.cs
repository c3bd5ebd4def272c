using WPFC;

using WindowsUI.FieldPicker;

/// <summary>
/// FieldPickerManagedModel is the model for the FieldPicker window
/// </summary>
class FieldPickerManagedModel : IFieldPickerManagedModel
{
    /// <summary>
    /// Stored as given. The mixed model must outlive this managed model.
    /// </summary>
    unsafe IFieldPickerMixedModel* m_pFieldPickerMixedModel;

    unsafe public FieldPickerManagedModel(IFieldPickerMixedModel* model)
    {
        m_pFieldPickerMixedModel = model;
    }
}

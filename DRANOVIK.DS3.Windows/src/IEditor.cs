/*
 * Declares the contracts between setting editors and their hosts. IEditor is a plain value editor.
 * IEditorControl adds change tracking, double-click notification, automatic updates and writing to
 * the inverter. IInverterSettingEditorControl exposes the inverter and setting an editor is bound
 * to.
 */
using System;
using DRANOVIK.DS3.Core.Inverters;
using DRANOVIK.DS3.Core.Views;

namespace DRANOVIK.DS3.Windows
{
    public delegate void EditorHandler(object value);

    public interface ICommandableControl
    {
        bool ExecuteCommand(string commandName, object parameter);
    }

    public interface IEditor
    {
        event EventHandler EditorValueChanged;

        void InitializeEditor(IInverter inverter, InverterSetting setting, ViewItem viewItem);
        void SetEnabled(bool enabled);        
        void SetEditorValue(object value);
        object GetEditorValue();
    }

    public interface IEditorControl
    {
        event EventHandler EditorValueChanged;

        event EventHandler<EditorEventArgs> EditorDoubleClicked;
        void OnMouseEditorDoubleClicked(object sender, System.Windows.Forms.MouseEventArgs e);

        void InitializeEditor(IInverter inverter, InverterSetting setting, ViewEditor viewEditor);
        void SetEnabled(bool enabled);        
        /// <summary>
        /// In UInt64RangeEditor, setChanged becomes HasChanged, so inverter-driven values normally
        /// pass false.
        /// </summary>
        void SetEditorValue(object value, bool setChanged);        
        object GetEditorValue();

        bool HasChanged { get; }

        bool AutoUpdate { get; set; }
        /// <summary>
        /// In the shown implementations, this writes to the inverter only while HasChanged is true.
        /// </summary>
        void UpdateInverter();
        string CommandInfo { get; set; }
    }

    public interface IInverterSettingEditorControl
    {
        IInverter Inverter { get; set; }
        InverterSetting Setting { get; set; }
    }   
}

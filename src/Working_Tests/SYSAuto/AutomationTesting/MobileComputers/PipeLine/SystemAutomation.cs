using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation;

namespace GALVEFEN.Scripts.Utilities
{
    /// <summary>
    /// Static helpers over UI Automation that report every outcome as a string. Callers compare
    /// against literals such as "Success", "Control not found", "Usage of function on a wrong
    /// control", or the "Error " prefix. Controls are located under the main window of the named
    /// process, or under the desktop root when the process name is "skip". Within that element,
    /// "skip" in the name or automation id drops that condition from the search.
    /// </summary>
    public class SystemAutomation
    {
        #region Public Methods

        /// <summary>
        /// This function is used to expand / collapse combobox and group.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <param name="Operation">Operation perform (Expand/Collapse).</param>
        /// <returns>"Success" if the control is expanded/collapsed. Error message string if not.</returns>
        public static string ExpandCollapseControl(string ProcessName, string ControlName, string ControlAutomationId, string Type, string Operation)
        {
            // If GetProcess falls back to the desktop root, the search below runs over every
            // top-level window. A control with the same type, name and id in another application
            // can then be found instead.
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                // GetCurrentPattern throws InvalidOperationException when the element does not
                // support the pattern, so a control of the wrong kind ends in the catch and
                // returns "Error ...".
                ExpandCollapsePattern CtrlPattern = ControlElement.GetCurrentPattern(ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
                
                // Operation is compared in lower case. A value other than expand or collapse
                // performs no action and still returns "Success".
                if (Operation.ToLower() == "expand")
                {
                    CtrlPattern.Expand();
                }
                else if (Operation.ToLower() == "collapse")
                {
                    CtrlPattern.Collapse();
                }

                return "Success";

            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to check if a particular control exist
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <returns>Exist if the control exist,
        /// Control Not Found if the control does not exist</returns>
        public static string FindIfControlExist(string ProcessName, string ControlName, string ControlAutomationId, string Type)
        {
            // Existence means a matching descendant was found under the process window, or
            // anywhere on the desktop when the process is unknown or "skip".
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                return "Exist";
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// To get the state of the control. Returned as string
        /// Content (for checkbox, radio button, tab item, list item)
        /// Whether enabled or not (for button)
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <returns>For checkbox, returns 0 if unchecked and 1 if checked, "Null" if indeterminate.
        /// For Radio Button, Tab Item, List Item, returns 1 if selected, 0 if unselected.
        /// For button, returns 1 if enabled, 0 if disabled.
        /// For other controls, returns an error message string.</returns>
        public static string GetControlState(string ProcessName, string ControlName, string ControlAutomationId, string Type)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            // "Null" is returned only when a checkbox reports neither On nor Off. Every other type
            // either sets Content or returns early.
            string Content = "Null";

            if (ControlElement == null)
                return "Control not found";

            try
            {
                // Type both filters the search and picks the branch here. A type outside these
                // five is still searched for, and then rejected with the wrong-control message.
                switch (Type.ToLower())
                {
                    case "button":
                        if (ControlElement.Current.IsEnabled)
                            Content = "1";
                        else
                            Content = "0";
                        break;
                    case "checkbox":
                        TogglePattern cbPattern = ControlElement.GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;

                        // ToggleState.ToString yields the enum name "On", "Off" or
                        // "Indeterminate". Only the first two are mapped, so an indeterminate
                        // checkbox keeps the initial "Null".
                        string State = cbPattern.Current.ToggleState.ToString();

                        if (State == "On")
                            Content = "1";
                        else if (State == "Off")
                            Content = "0";

                        break;
                    case "radiobutton":
                        SelectionItemPattern rbPattern = ControlElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;

                        // bool.ToString always yields "True" or "False" whatever the culture, so
                        // the comparison below is stable.
                        Content = rbPattern.Current.IsSelected.ToString();

                        if (Content == "True")
                            Content = "1";
                        else
                            Content = "0";

                        break;
                    case "tabitem":
                        SelectionItemPattern tiPattern = ControlElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;

                        Content = tiPattern.Current.IsSelected.ToString();

                        if (Content == "True")
                            Content = "1";
                        else
                            Content = "0";

                        break;
                    case "listitem":
                        SelectionItemPattern liPattern = ControlElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        
                        Content = liPattern.Current.IsSelected.ToString();

                        if (Content == "True")
                            Content = "1";
                        else
                            Content = "0";

                        break;
                    default:
                        return "Usage of function on a wrong control";
                }
                return Content;
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// To get the state of the control considering index. Returned as string
        /// Content (for checkbox, radio button, tab item, list item)
        /// Whether enabled or not (for button)
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <param name="Index">Index of the control.</param>
        /// <returns>For checkbox, returns 0 if unchecked and 1 if checked, "Null" if indeterminate.
        /// For Radio Button, Tab Item, List Item, returns 1 if selected, 0 if unselected.
        /// For button, returns 1 if enabled, 0 if disabled.
        /// For other controls, returns an error message string.</returns>
        public static string GetControlStateBasedOnIndex(string ProcessName, string ControlName, string ControlAutomationId, string Type, int Index)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElementCollection ControlCollection = GetAutomationElementCollection(AppElement, ControlName, ControlAutomationId, Type);

            string Content = "Null";

            // Rejects Index >= Count and negative Index. With an empty collection Count - 1 is -1,
            // so every index is rejected. Example: 3 matches accept Index 0, 1 or 2, and Index 3
            // gives "Control not found".
            if (ControlCollection == null || (ControlCollection.Count - 1) < Index || Index < 0)
                return "Control not found";

            try
            {
                // Same mapping as GetControlState, applied to the Index-th match in tree order.
                switch (Type.ToLower())
                {
                    case "button":
                        if (ControlCollection[Index].Current.IsEnabled)
                            Content = "1";
                        else
                            Content = "0";
                        break;
                    case "checkbox":
                        TogglePattern cbPattern = ControlCollection[Index].GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;

                        string State = cbPattern.Current.ToggleState.ToString();

                        if (State == "On")
                            Content = "1";
                        else if (State == "Off")
                            Content = "0";

                        break;
                    case "radiobutton":
                        SelectionItemPattern rbPattern = ControlCollection[Index].GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;

                        Content = rbPattern.Current.IsSelected.ToString();

                        if (Content == "True")
                            Content = "1";
                        else
                            Content = "0";

                        break;
                    case "tabitem":
                        SelectionItemPattern tiPattern = ControlCollection[Index].GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;

                        Content = tiPattern.Current.IsSelected.ToString();

                        if (Content == "True")
                            Content = "1";
                        else
                            Content = "0";

                        break;
                    case "listitem":
                        SelectionItemPattern liPattern = ControlCollection[Index].GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;

                        Content = liPattern.Current.IsSelected.ToString();

                        if (Content == "True")
                            Content = "1";
                        else if (Content == "False")
                            Content = "0";
                        else
                            Content = "2";

                        break;
                    default:
                        return "Usage of function on a wrong control";
                }

                return Content;
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to get the total number of items in combobox, tree, data grid.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <returns>Count of the children</returns>
        public static string GetItemCount(string ProcessName, string ControlName, string ControlAutomationId, string Type)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                AutomationElementCollection Items;
                
                switch (Type.ToLower())
                {
                    case "combobox":
                        // Both names are "skip", so every list item below the combobox is counted
                        // at any depth, not only its direct children.
                        Items = GetAutomationElementCollection(ControlElement, "skip", "skip", "listitem");
                        break;
                    case "datagrid":
                        Items = GetAutomationElementCollection(ControlElement, "skip", "skip", "dataitem");
                        break;
                    case "tree":
                        Items = GetAutomationElementCollection(ControlElement, "skip", "skip", "treeitem");
                        break;
                    default:
                        return "Usage of function on a wrong control";
                }

                // The count is returned as text, for example "5". An empty control gives "0".
                return Items.Count.ToString();
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to get Max Range of progress bar or slider.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <returns>Text of the control on Success, Error message string on Failure.</returns>
        public static string GetMaxRangeOfControl(string ProcessName, string ControlName, string ControlAutomationId, string Type)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                RangeValuePattern CtrlPattern = ControlElement.GetCurrentPattern(RangeValuePattern.Pattern) as RangeValuePattern;

                // double.ToString uses the current culture, so a fractional maximum is written
                // with the machine's decimal separator, for example "0.5" or "0,5".
                return CtrlPattern.Current.Maximum.ToString();
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to get the Text or value from a label, statusbar, button, textbox.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <returns>Text of the control on Success, Error message string on Failure.</returns>
        public static string GetTextOfControl(string ProcessName, string ControlName, string ControlAutomationId, string Type)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                // Lookup order: the control's own Name first, then the first Text descendant's
                // Name, and then, only for edit controls, the ValuePattern value.
                string Text = ControlElement.Current.Name;

                if (Text == "")
                {
                    AutomationElement textElement = GetAutomationElement(ControlElement, "skip", "skip", "text");

                    if (textElement == null)
                    {
                        if (Type.ToLower() == "edit")
                        {
                            ValuePattern CtrlPattern = ControlElement.GetCurrentPattern(ValuePattern.Pattern) as ValuePattern;
                            return CtrlPattern.Current.Value;
                        }
                        else
                            return "Text not found";
                    }

                    Text = textElement.Current.Name;

                    // "Null" means a Text descendant exists but its Name is empty, which differs
                    // from "Text not found", where no Text descendant exists at all.
                    if (Text == "")
                        return "Null";
                }
                return Text;
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to get the Text or value from a label, statusbar, button, textbox with index
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <param name="Index">Index of the child.</param>
        /// <returns>Text of the control on Success, Error message string on Failure.</returns>
        public static string GetTextOfControlBasedOnIndex(string ProcessName, string ControlName, string ControlAutomationId, string Type, int Index)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElementCollection ControlCollection = GetAutomationElementCollection(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlCollection == null || (ControlCollection.Count - 1) < Index || Index < 0)
                return "Control not found";

            try
            {
                // Same lookup order as GetTextOfControl, applied to the Index-th match in tree
                // order.
                string Text = ControlCollection[Index].Current.Name;

                if (Text == "")
                {
                    AutomationElement textElement = GetAutomationElement(ControlCollection[Index], "skip", "skip", "text");

                    if (textElement == null)
                    {
                        if (Type.ToLower() == "edit")
                        {
                            ValuePattern CtrlPattern = ControlCollection[Index].GetCurrentPattern(ValuePattern.Pattern) as ValuePattern;
                            return CtrlPattern.Current.Value;
                        }
                        else
                            return "Text not found";
                    }

                    Text = textElement.Current.Name;

                    if (Text == "")
                        return "Null";
                }
                return Text;
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to get Text of a particular cell in a datagrid
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <param name="Row">Row Index.</param>
        /// <param name="Column">Column Index.</param>
        /// <returns>Text of the control at particular row, column on Success, Error message string on Failure.</returns>
        public static string GetTextOfControlByRowColumn(string ProcessName, string ControlName, string ControlAutomationId, string Type, int Row, int Column)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                switch (Type.ToLower())
                {
                    case "datagrid":
                        // Both counts are read as property values and cast to int before the
                        // pattern itself is fetched. Row and Column are zero-based: with 3 rows,
                        // Row 3 is rejected because 3 > 2.
                        int TotalColumns = (int)ControlElement.GetCurrentPropertyValue(GridPattern.ColumnCountProperty);
                        int TotalRows = (int)ControlElement.GetCurrentPropertyValue(GridPattern.RowCountProperty);

                        if (Row > (TotalRows - 1) || Column > (TotalColumns - 1))
                        {
                            return "The Index is out of range";
                        }

                        GridPattern ContPattern = ControlElement.GetCurrentPattern(GridPattern.Pattern) as GridPattern;

                        // GetItem takes the row first and then the column, both zero-based,
                        // matching the range check above.
                        AutomationElement element = ContPattern.GetItem(Row, Column);
                        string Text = element.Current.Name;
                        return Text;
                    default:
                        return "Usage of function on a wrong control";
                }
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to get Text of a particular item in combobox, tree, datagrid.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <param name="Index">Index of the child.</param>
        /// <returns>Text of the control at particular index on Success, Error message string on Failure.</returns>
        public static string GetTextOfControlByIndex(string ProcessName, string ControlName, string ControlAutomationId, string Type, int Index)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                AutomationElementCollection Items;

                switch (Type.ToLower())
                {
                    case "combobox":
                        Items = GetAutomationElementCollection(ControlElement, "skip", "skip", "listitem");
                        break;
                    case "datagrid":
                        Items = GetAutomationElementCollection(ControlElement, "skip", "skip", "dataitem");
                        break;
                    case "tree":
                        Items = GetAutomationElementCollection(ControlElement, "skip", "skip", "treeitem");
                        break;
                    default:
                        return "Usage of function on a wrong control";
                }

                // Index counts the items in tree order below the control, including nested ones,
                // as in GetItemCount.
                int CtrlCount = Items.Count;

                // Example: 5 items give CtrlCount - 1 = 4, so Index 0 to 4 is read and anything
                // else returns the out-of-range message.
                if ((CtrlCount - 1) < Index || Index < 0)
                {
                    return "The Index is out of range";
                }

                string Text = Items[Index].Current.Name;
                return Text;
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to get the Value of progress bar/slider.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <returns>Value of the control on Success, Error message string on Failure.</returns>
        public static string GetValueOfControl(string ProcessName, string ControlName, string ControlAutomationId, string Type)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                RangeValuePattern CtrlPattern = ControlElement.GetCurrentPattern(RangeValuePattern.Pattern) as RangeValuePattern;

                // Formatted with the current culture, as in GetMaxRangeOfControl.
                return CtrlPattern.Current.Value.ToString();
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to get the Value of progress bar/slider.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <param name="Index">Index of the child.</param>
        /// <returns>Value of the control on Success, Error message string on Failure.</returns>
        public static string GetValueOfControlBasedOnIndex(string ProcessName, string ControlName, string ControlAutomationId, string Type, int Index)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElementCollection ControlCollection = GetAutomationElementCollection(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlCollection == null || (ControlCollection.Count - 1) < Index || Index < 0)
                return "Control not found";

            try
            {
                RangeValuePattern CtrlPattern = ControlCollection[Index].GetCurrentPattern(RangeValuePattern.Pattern) as RangeValuePattern;

                // Formatted with the current culture, as in GetValueOfControl.
                return CtrlPattern.Current.Value.ToString();
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to send click to controls like button, checkbox, hyperlink, radio button, tab item, tree item.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationID">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <returns>"Success" if a click was performed on the control. Error message string if not.</returns>
        public static string SendClick(string ProcessName, string ControlName, string ControlAutomationID, string Type)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationID, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                // Type selects both the search filter and the action. Invoke is used for button,
                // hyperlink, menuitem and text; Toggle for checkbox; and Select for listitem,
                // radiobutton, tabitem and treeitem. "Success" means the pattern call returned,
                // not that the application reacted.
                switch (Type.ToLower())
                {
                    case "button":
                        InvokePattern btnPattern = ControlElement.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                        btnPattern.Invoke();
                        break;
                    case "checkbox":
                        TogglePattern cbPattern = ControlElement.GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;
                        // Toggle flips the checkbox from whatever state it is in, so calling this
                        // twice returns a two-state checkbox to where it started.
                        cbPattern.Toggle();
                        break;
                    case "hyperlink":
                        InvokePattern hlPattern = ControlElement.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                        hlPattern.Invoke();
                        break;
                    case "listitem":
                        SelectionItemPattern lPattern = ControlElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        lPattern.Select();
                        break;
                    case "menuitem":
                        InvokePattern mPattern = ControlElement.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                        mPattern.Invoke();
                        break;
                    case "radiobutton":
                        SelectionItemPattern rbPattern = ControlElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        rbPattern.Select();
                        break;
                    case "tabitem":
                        SelectionItemPattern tiPattern = ControlElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        tiPattern.Select();
                        break;
                    case "text":
                        InvokePattern tPattern = ControlElement.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                        tPattern.Invoke();
                        break;
                    case "treeitem":
                        SelectionItemPattern trPattern = ControlElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        trPattern.Select();
                        break;
                    default:
                        return "Usage of function on a wrong control";
                }
                return "Success";
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to send click to controls like button, checkbox,
        /// hyperlink, listitem, menuitem, radio button, tab item,
        /// text, treeitem.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationID">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <param name="Index">Index of the child.</param>
        /// <returns>"Success" if a click was performed on the control. Error message string if not.</returns>
        public static string SendClickBasedOnIndex(string ProcessName, string ControlName, string ControlAutomationID, string Type, int Index)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElementCollection ControlCollection = GetAutomationElementCollection(AppElement, ControlName, ControlAutomationID, Type);

            // Same bounds rule as the other BasedOnIndex methods: Index must lie in 0..Count-1,
            // and an empty collection rejects every index.
            if (ControlCollection == null || (ControlCollection.Count - 1) < Index || Index < 0)
                return "Control not found";

            try
            {
                // Same type-to-pattern mapping as SendClick, applied to the Index-th match in tree
                // order.
                switch (Type.ToLower())
                {
                    case "button":
                        InvokePattern btnPattern = ControlCollection[Index].GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                        btnPattern.Invoke();
                        break;
                    case "checkbox":
                        TogglePattern cbPattern = ControlCollection[Index].GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;
                        cbPattern.Toggle();
                        break;
                    case "hyperlink":
                        InvokePattern hlPattern = ControlCollection[Index].GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                        hlPattern.Invoke();
                        break;
                    case "listitem":
                        SelectionItemPattern lPattern = ControlCollection[Index].GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        lPattern.Select();
                        break;
                    case "menuitem":
                        InvokePattern mPattern = ControlCollection[Index].GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                        mPattern.Invoke();
                        break;
                    case "radiobutton":
                        SelectionItemPattern rbPattern = ControlCollection[Index].GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        rbPattern.Select();
                        break;
                    case "tabitem":
                        SelectionItemPattern tiPattern = ControlCollection[Index].GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        tiPattern.Select();
                        break;
                    case "text":
                        InvokePattern tPattern = ControlCollection[Index].GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                        tPattern.Invoke();
                        break;
                    case "treeitem":
                        SelectionItemPattern trPattern = ControlCollection[Index].GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        trPattern.Select();
                        break;
                    default:
                        return "Usage of function on a wrong control";
                }
                return "Success";
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to select an item in a list or datagrid.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <param name="Index">Index of the array.</param>
        /// <returns>"Success" if a click was performed on the control. Error message string if not.</returns>
        public static string SendClickByIndex(string ProcessName, string ControlName, string ControlAutomationId, string Type, int Index)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                // Type here is the container (datagrid or list). Index counts the data items or
                // list items found below it in tree order, not the containers themselves.
                switch (Type.ToLower())
                {
                    case "datagrid":
                        AutomationElementCollection DGItemCollection = GetAutomationElementCollection(ControlElement, "skip", "skip", "dataitem");

                        int TotalDGItems = DGItemCollection.Count;
                        // Example: 4 data items accept Index 0 to 3. Index 4 or -1 returns "The
                        // Index is out of range" without selecting anything.
                        if ((TotalDGItems - 1) < Index || Index < 0)
                        {
                            return "The Index is out of range";
                        }

                        SelectionItemPattern DGitemcollpattern = DGItemCollection[Index].GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        DGitemcollpattern.Select();
                        break;
                    case "list":
                        AutomationElementCollection  ItemCollection = GetAutomationElementCollection(ControlElement, "skip", "skip", "listitem");

                        int TotalItems = ItemCollection.Count;
                        if ((TotalItems - 1) < Index || Index < 0)
                        {
                            return "The Index is out of range";
                        }

                        SelectionItemPattern itemcollpattern = ItemCollection[Index].GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        itemcollpattern.Select();
                        break;
                    default:
                        return "Usage of function on a wrong control";
                }
                return "Success";
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to set controls like slider, spinner, textbox, combobox, tree to a value.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <param name="Value">Value for the slider, spinner, textbox.
        /// For combobox and tree, pass the exact name of one among the children.</param>
        /// <returns>"Success" if control is successfully set. Error message string if not.</returns>
        public static string SetControlValue(string ProcessName, string ControlName, string ControlAutomationId, string Type, string Value)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                switch (Type.ToLower())
                {
                    case "edit":
                        ValuePattern editPattern = ControlElement.GetCurrentPattern(ValuePattern.Pattern) as ValuePattern;
                        editPattern.SetValue(Value);
                        break;
                    case "slider":
                        RangeValuePattern vPattern = ControlElement.GetCurrentPattern(RangeValuePattern.Pattern) as RangeValuePattern;
                        // A value containing "." is parsed as a double with the invariant culture,
                        // so "2.5" gives 2.5 on any machine. Any other value goes through
                        // Convert.ToInt32 with the current culture. "7" gives 7, while "2,5" or
                        // "1e3" raise FormatException, which is caught below and returned as
                        // "Error ...".
                        if (Value.Contains("."))
                        {
                            vPattern.SetValue(Convert.ToDouble(Value, CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            vPattern.SetValue(Convert.ToInt32(Value));
                        }
                        break;
                    case "spinner":
                        RangeValuePattern spPattern = ControlElement.GetCurrentPattern(RangeValuePattern.Pattern) as RangeValuePattern;
                        // Same parsing rule as the slider branch: a "." selects invariant double
                        // parsing, otherwise whole-number parsing.
                        if(Value.Contains("."))
                        {
                            spPattern.SetValue(Convert.ToDouble(Value, CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            spPattern.SetValue(Convert.ToInt32(Value));    
                        }
                        break;
                    case "combobox":
                        ExpandCollapsePattern ccPattern = ControlElement.GetCurrentPattern(ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
                        // The drop-down is expanded before the item search so that its list items
                        // are exposed when searched. Here it is left expanded after the selection.
                        ccPattern.Expand();
                        // Value must equal the item's Name exactly. The search covers all
                        // descendants of the combobox, not only its direct children.
                        AutomationElement itemElement = GetAutomationElement(ControlElement, Value, "skip", "Listitem");

                        if (itemElement == null)
                            return "Value not found in the list";

                        SelectionItemPattern cPattern = itemElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        cPattern.Select();
                        break;
                    case "tree":
                        // Value must equal the tree item's Name exactly. Nested items at any depth
                        // are searched, and the first match in tree order wins.
                        AutomationElement tElement = GetAutomationElement(ControlElement, Value, "skip", "Treeitem");

                        if (tElement == null)
                            return "Value not found in the list";

                        SelectionItemPattern tPattern = tElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        tPattern.Select();
                        break;
                    default:
                        return "Usage of function on a wrong control";
                }
                return "Success";
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
            catch (FormatException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to set controls like slider, spinner, textbox, combobox, tree to a value.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <param name="Value">Value for the slider, spinner, textbox.
        /// For combobox and tree, pass the exact name of one among the children.</param>
        /// <param name="Index">Index of the child.</param>
        /// <returns>"Success" if control is successfully set. Error message string if not.</returns>
        public static string SetControlValueBasedOnIndex(string ProcessName, string ControlName, string ControlAutomationId, string Type, string Value, int Index)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElementCollection ControlCollection = GetAutomationElementCollection(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlCollection == null || (ControlCollection.Count - 1) < Index || Index < 0)
                return "Control not found";

            try
            {
                switch (Type.ToLower())
                {
                    case "edit":
                        ValuePattern pattern = ControlCollection[Index].GetCurrentPattern(ValuePattern.Pattern) as ValuePattern;
                        pattern.SetValue(Value);
                        break;
                    case "slider":
                        RangeValuePattern vPattern = ControlCollection[Index].GetCurrentPattern(RangeValuePattern.Pattern) as RangeValuePattern;
                        // Same parsing rule as SetControlValue: a "." means invariant-culture
                        // double, otherwise Convert.ToInt32.
                        if (Value.Contains("."))
                        {
                            vPattern.SetValue(Convert.ToDouble(Value, CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            vPattern.SetValue(Convert.ToInt32(Value));
                        }
                        break;
                    case "spinner":
                        RangeValuePattern spPattern = ControlCollection[Index].GetCurrentPattern(RangeValuePattern.Pattern) as RangeValuePattern;
                        // Same parsing rule as the slider branch above.
                        if (Value.Contains("."))
                        {
                            spPattern.SetValue(Convert.ToDouble(Value, CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            spPattern.SetValue(Convert.ToInt32(Value));
                        }
                        break;
                    case "combobox":
                        ExpandCollapsePattern ccPattern = ControlCollection[Index].GetCurrentPattern(ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
                        // Expanded before the search for the same reason as in SetControlValue,
                        // and collapsed again once the item has been selected.
                        ccPattern.Expand();
                        
                        AutomationElement itemElement = GetAutomationElement(ControlCollection[Index], Value, "skip", "Listitem");

                        if (itemElement == null)
                            return "Value not found in the list";
                        
                        SelectionItemPattern cPattern = itemElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        cPattern.Select();
                        // Closes the drop-down opened above so the combobox is left in its usual
                        // state after a successful selection.
                        ccPattern.Collapse();
                        break;
                    case "tree":
                        AutomationElement tElement = GetAutomationElement(ControlCollection[Index], Value, "skip", "Treeitem");

                        if (tElement == null)
                            return "Value not found in the list";

                        SelectionItemPattern tPattern = tElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        tPattern.Select();
                        break;
                    default:
                        return "Usage of function on a wrong control";
                }
                return "Success";
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
            catch (FormatException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to set controls like tree, combobox.
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <param name="Index">Index of the control.</param>
        /// <returns>"Success" if control is successfully set. Error message string if not.</returns>
        public static string SetControlValueByIndex(string ProcessName, string ControlName, string ControlAutomationId, string Type, int Index)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                switch (Type.ToLower())
                {
                    case "combobox":
                        // Items are counted before the drop-down is expanded, so Index is checked
                        // against the items present at that moment.
                        AutomationElementCollection CCItems = GetAutomationElementCollection(ControlElement, "skip", "skip", "listitem");

                        int CCCount = CCItems.Count;
                        // Example: 3 list items accept Index 0, 1 or 2. Index 3 returns before the
                        // drop-down is expanded.
                        if ((CCCount - 1) < Index || Index < 0)
                        {
                            return "The Index is out of range";
                        }

                        //Control
                        ExpandCollapsePattern ccPattern = ControlElement.GetCurrentPattern(ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;

                        ccPattern.Expand();
                        // The item is found again by its Name after expanding. If two list items
                        // share a name, the first one in tree order is selected, which may not be
                        // the one at Index.
                        AutomationElement itemElement = GetAutomationElement(ControlElement, CCItems[Index].Current.Name, "skip", "Listitem");

                        //Item Value
                        SelectionItemPattern cPattern = itemElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        cPattern.Select();
                        ccPattern.Collapse();
                        break;
                    case "tree":
                        AutomationElementCollection TreeItems = GetAutomationElementCollection(ControlElement, "skip", "skip", "treeitem");

                        int TreeCount = TreeItems.Count;
                        // Same bound as the combobox branch, counted over all tree items below the
                        // tree, including nested ones.
                        if ((TreeCount - 1) < Index || Index < 0)
                        {
                            return "The Index is out of range";
                        }

                        //Control
                        AutomationElement tElement = GetAutomationElement(ControlElement, TreeItems[Index].Current.Name, "skip", "Treeitem");

                        SelectionItemPattern tPattern = tElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
                        tPattern.Select();
                        break;
                    default:
                        return "Usage of function on a wrong control";
                }
                return "Success";
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        /// <summary>
        /// This function is used to check/uncheck checkbox, toggle button
        /// </summary>
        /// <param name="ProcessName">Name of the Process the window/control belongs to.
        /// Pass "skip" if the control being sent has no process name like desktop control.</param>
        /// <param name="ControlName">Does not require control name.
        /// In cases where a window does not exist, name of the control inside it may be sent
        /// with the hope that the control belongs to the desired window.</param>
        /// <param name="ControlAutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <returns>"Success" if a click was performed on the control. Error message string if not.</returns>
        public static string ToggleControl(string ProcessName, string ControlName, string ControlAutomationId, string Type)
        {
            AutomationElement AppElement = GetProcess(ProcessName);
            AutomationElement ControlElement = GetAutomationElement(AppElement, ControlName, ControlAutomationId, Type);

            if (ControlElement == null)
                return "Control not found";

            try
            {
                TogglePattern CtrlPattern = ControlElement.GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;

                // Toggle advances to the control's next state rather than setting a given one.
                // Callers that need a particular state should read it first with GetControlState.
                CtrlPattern.Toggle();

                return "Success";
            }
            catch (InvalidOperationException eX)
            {
                return "Error " + eX.Message;
            }
        }

        #endregion Public Methods
        
        #region Private Method

        /// <summary>
        /// To get an element of the Process
        /// </summary>
        /// <param name="ProcessName">Name of the Process</param>
        /// <returns>AutomationElement of the process if found. Root if not found.</returns>
        private static AutomationElement GetProcess(string ProcessName)
        {
            try
            {
                // The "skip" sentinel is matched case-insensitively, so "Skip" and "SKIP" also
                // select the desktop root.
                if (ProcessName.ToLower() == "skip")
                {
                    return AutomationElement.RootElement;
                }

                // First() throws InvalidOperationException when no process has this name. The
                // catch below turns that into the desktop root, so an unknown or misspelled
                // process name widens the search to every window on the desktop rather than
                // failing. When several processes share the name, only the first one returned is
                // used.
                Process pProc = Process.GetProcessesByName(ProcessName).First<Process>();

                IntPtr MainWinHandle = pProc.MainWindowHandle;

                // The returned element is the process's main window, so controls in other
                // top-level windows of the same process are outside the search.
                AutomationElement AppElement = AutomationElement.FromHandle(MainWinHandle);

                return AppElement;
            }
            catch (InvalidOperationException)
            {
                return AutomationElement.RootElement;
            }
        }

        /// <summary>
        /// To get the automation element of a matching control
        /// </summary>
        /// <param name="AppElement">Process Element</param>
        /// <param name="Name">Name of the control or window</param>
        /// <param name="AutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <returns>The AutomationElement for a Control</returns>
        private static AutomationElement GetAutomationElement(AutomationElement AppElement, string Name,
            string AutomationId, string Type)
        {
            try
            {
                AutomationElement AutomationElm;

                //Find Type Alone
                if (string.Compare(Name.ToLower(), "skip") == 0 && string.Compare(AutomationId.ToLower(), "skip") == 0)
                {
                    // TreeScope.Descendants searches the whole subtree below AppElement and never
                    // matches AppElement itself. FindFirst returns the first match in tree order,
                    // so with several matching controls only the earliest is reachable through
                    // this method.
                    AutomationElm =
                        AppElement.FindFirst(TreeScope.Descendants, new PropertyCondition(
                        AutomationElement.ControlTypeProperty, GetControlType(Type)));
                }

                    //Find Type & Automation ID
                else if (string.Compare(Name.ToLower(), "skip") == 0)
                {
                    AutomationElm =
                            AppElement.FindFirst(
                                TreeScope.Descendants, new AndCondition(new PropertyCondition(
                                    AutomationElement.AutomationIdProperty, AutomationId),
                                    new PropertyCondition(AutomationElement.ControlTypeProperty, GetControlType(Type))));
                }

                    //Find Type & Name
                else if (string.Compare(AutomationId.ToLower(), "skip") == 0)
                {
                    AutomationElm =
                           AppElement.FindFirst(
                               TreeScope.Descendants, new AndCondition(new PropertyCondition(
                                   AutomationElement.NameProperty, Name),
                                   new PropertyCondition(AutomationElement.ControlTypeProperty, GetControlType(Type))));
                }

                    //Find All
                else
                {
                    AutomationElm =
                        AppElement.FindFirst(
                            TreeScope.Descendants, new AndCondition(new PropertyCondition(
                                AutomationElement.NameProperty, Name),
                                new PropertyCondition(AutomationElement.AutomationIdProperty, AutomationId),
                                new PropertyCondition(AutomationElement.ControlTypeProperty, GetControlType(Type))));
                }

                // FindFirst returns null when nothing matches. A null result therefore means
                // either "no match" or "the search threw", and callers report both as "Control not
                // found".
                return AutomationElm;
            }
            catch (InvalidOperationException)
            {
                //Element not Found
                return null;
            }
        }

        /// <summary>
        /// To get collection of automation element of matching controls
        /// </summary>
        /// <param name="AppElement">Process Element</param>
        /// <param name="Name">Name of the control or window</param>
        /// <param name="AutomationId">AutomationId of the control.</param>
        /// <param name="Type">Type of the control.</param>
        /// <returns>The AutomationElementCollection of matching Controls</returns>
        private static AutomationElementCollection GetAutomationElementCollection(AutomationElement AppElement, string Name,
            string AutomationId, string Type)
        {
            try
            {
                AutomationElementCollection AutomationElmColl;

                //Find Type Alone
                if (string.Compare(Name.ToLower(), "skip") == 0 && string.Compare(AutomationId.ToLower(), "skip") == 0)
                {
                    AutomationElmColl =
                        AppElement.FindAll(TreeScope.Descendants, new PropertyCondition(
                        AutomationElement.ControlTypeProperty, GetControlType(Type)));
                }

                    //Find Type & Automation ID
                else if (string.Compare(Name.ToLower(), "skip") == 0)
                {
                    AutomationElmColl =
                            AppElement.FindAll(
                                TreeScope.Descendants, new AndCondition(new PropertyCondition(
                                    AutomationElement.AutomationIdProperty, AutomationId),
                                    new PropertyCondition(AutomationElement.ControlTypeProperty, GetControlType(Type))));
                }

                    //Find Type & Name
                else if (string.Compare(AutomationId.ToLower(), "skip") == 0)
                {
                    AutomationElmColl =
                           AppElement.FindAll(
                               TreeScope.Descendants, new AndCondition(new PropertyCondition(
                                   AutomationElement.NameProperty, Name),
                                   new PropertyCondition(AutomationElement.ControlTypeProperty, GetControlType(Type))));
                }

                    //Find All
                else
                {
                    AutomationElmColl =
                        AppElement.FindAll(
                            TreeScope.Descendants, new AndCondition(new PropertyCondition(
                                AutomationElement.NameProperty, Name),
                                new PropertyCondition(AutomationElement.AutomationIdProperty, AutomationId),
                                new PropertyCondition(AutomationElement.ControlTypeProperty, GetControlType(Type))));
                }

                // FindAll returns an empty collection, not null, when nothing matches. Null from
                // this method only comes from the catch below.
                return AutomationElmColl;
            }
            catch (InvalidOperationException)
            {
                //Element not Found
                return null;
            }
        }

        /// <summary>
        /// To get the type of the control
        /// </summary>
        /// <param name="Type">Type of the Control as String</param>
        /// <returns>ControlType of the type given</returns>
        private static ControlType GetControlType(string Type)
        {
            // Inside this method ControlType.Button and the like still resolve to the static
            // members of the ControlType type. C# binds a member access on a name that is both a
            // local and its own type to the type when the local has no such member.
            ControlType ControlType = null;

            // Keys are compared after lowercasing, which is why callers can pass "Listitem" or
            // "Treeitem" and still get ListItem or TreeItem. A name not listed leaves the result
            // null.
            switch (Type.ToLower())
            {
                case "button":
                    ControlType = ControlType.Button;
                    break;
                case "checkbox":
                    ControlType = ControlType.CheckBox;
                    break;
                case "combobox":
                    ControlType = ControlType.ComboBox;
                    break;
                case "datagrid":
                    ControlType = ControlType.DataGrid;
                    break;
                case "dataitem":
                    ControlType = ControlType.DataItem;
                    break;
                case "edit":
                    ControlType = ControlType.Edit;
                    break;
                case "group":
                    ControlType = ControlType.Group;
                    break;
                case "hyperlink":
                    ControlType = ControlType.Hyperlink;
                    break;
                case "image":
                    ControlType = ControlType.Image;
                    break;
                case "list":
                    ControlType = ControlType.List;
                    break;
                case "listitem":
                    ControlType = ControlType.ListItem;
                    break;
                case "menu":
                    ControlType = ControlType.Menu;
                    break;
                case "menubar":
                    ControlType = ControlType.MenuBar;
                    break;
                case "menuitem":
                    ControlType = ControlType.MenuItem;
                    break;
                case "pane":
                    ControlType = ControlType.Pane;
                    break;
                case "progressbar":
                    ControlType = ControlType.ProgressBar;
                    break;
                case "radiobutton":
                    ControlType = ControlType.RadioButton;
                    break;
                case "scrollbar":
                    ControlType = ControlType.ScrollBar;
                    break;
                case "slider":
                    ControlType = ControlType.Slider;
                    break;
                case "spinner":
                    ControlType = ControlType.Spinner;
                    break;
                case "statusbar":
                    ControlType = ControlType.StatusBar;
                    break;
                case "tab":
                    ControlType = ControlType.Tab;
                    break;
                case "tabitem":
                    ControlType = ControlType.TabItem;
                    break;
                case "text":
                    ControlType = ControlType.Text;
                    break;
                case "tree":
                    ControlType = ControlType.Tree;
                    break;
                case "treeitem":
                    ControlType = ControlType.TreeItem;
                    break;
                case "window":
                    ControlType = ControlType.Window;
                    break;
            }

            return ControlType;
        }
        #endregion Private Method
    }
}

/*
 * Windows UI Automation helpers that drive power-related dialogs for test scripts, plus a few
 * system queries. Small finders such as GetControlByName and GetControlByAutomationId search the
 * descendants of a window element, and Click, SetSliderValue, FillTextBox and the combo-box
 * selectors act on what they return. Higher-level routines first get a window from
 * GetPowerManagerOpenIfNotAvailable, GetOSPowerOptionsOpenIfNotAvailable or
 * GetScreenSaverSettingsOpenIfNotAvaliable, then run fixed click sequences with Thread.Sleep
 * pauses so the UI can catch up. The class keeps no state of its own; all coordination goes
 * through the running windows and processes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Management;
using System.Windows.Automation;
using System.Windows.Forms;
using System.Threading;


namespace GALVEFEN.Scripts.Utilities
{
    public class BIOSFunctions
    {
        /// <summary>
        /// Looks up a control with automation id "2" named "Cancel" under the given element and
        /// invokes it. A Cancel button must be present, because Click reads a property of the
        /// element it receives.
        /// </summary>
        public static void CloseOSPowerOptionsIfOpen(AutomationElement appElement)
        {
            // close the power options menu that is open if any
            AutomationElement CancelSceen = BIOSFunctions.GetControlByAutomationIdandName(appElement, "2", "Cancel");
            BIOSFunctions.Click(CancelSceen);            
        }

        /// <summary>
        /// Makes "Maximum Performance" the applied scheme, then selects the named scheme, deletes
        /// it and confirms. Finally it closes the PWMUI window and waits 10 seconds. If the named
        /// scheme is not listed, only the switch to "Maximum Performance" happens and the window
        /// stays open.
        /// </summary>
        public static void DeletePowerScheme(string schemeName)
        {
            // Delete the scheme that is passed in
            AutomationElement appElement = BIOSFunctions.GetPowerManagerOpenIfNotAvailable();

            // The button with automation id "Button_4" toggles the view. Its label decides the
            // step: it is clicked only when it reads "Advanced", and when it reads "Basic" (or
            // anything else) it is left alone.
            AutomationElement modeExpandButton = BIOSFunctions.GetControlByAutomationId(appElement, "Button_4");
            AutomationElement.AutomationElementInformation modeName = modeExpandButton.Current;
            string currentModeName = modeName.Name;

            if (currentModeName.Equals("Basic"))
            {
                // Do Nothing, we are already in "Advanced"
            }
            else if (currentModeName.Equals("Advanced"))
            {
                BIOSFunctions.Click(modeExpandButton);
            }

            // Another scheme is selected and applied before the named one is picked for deletion.
            // The one-second sleeps give the window time to update between steps.
            AutomationElement maximumPerformance = BIOSFunctions.GetControlByName(appElement, "Maximum Performance");
            BIOSFunctions.Click(maximumPerformance);

            Thread.Sleep(1000);

            AutomationElement saveButton = BIOSFunctions.GetControlByAutomationIdandName(appElement,"Button_7", "Apply");
            BIOSFunctions.Click(saveButton);

            Thread.Sleep(1000);

            // Lookup by name returns null when no control carries that name, which is the only
            // signal here that the scheme exists.
            AutomationElement schemeToDelete = BIOSFunctions.GetControlByName(appElement, schemeName);
            if(schemeToDelete != null)
            {
                BIOSFunctions.Click(schemeToDelete);

                Thread.Sleep(1000);
                AutomationElement deleteButton = BIOSFunctions.GetControlByAutomationIdandName(appElement, "Button_2", "Delete");
                BIOSFunctions.Click(deleteButton);

                Thread.Sleep(1000);

                // The confirmation prompt is found as a descendant named like the main window. Its
                // "Yes" button is then searched only inside that element.
                AutomationElement confirmDialog = BIOSFunctions.GetControlByName(appElement, "Power Manager"); 
                AutomationElement Yesbutton = BIOSFunctions.GetControlByName(confirmDialog, "Yes");
                BIOSFunctions.Click(Yesbutton);

                Thread.Sleep(1000);
                // Closes the main window gently instead of killing the process. The 10-second
                // pause lets it finish closing before a caller reopens it.
                BIOSFunctions.KillProcess("PWMUI","Power Manager");
                Thread.Sleep(10000);
            }

        }

        /// <summary>
        /// Overload that asks only the first process with this name and exact main-window title to
        /// close its main window. No match means no action, and other instances are untouched.
        /// </summary>
        public static void KillProcess(string processName, string mainWindowTitle)
        {
            // Kill Process by ProcessName & MainWindowTitle if the process is launched more than once and behavior is unexpected
            Process[] processes = Process.GetProcessesByName(processName);
            Process matchProcess = null;
            foreach (Process process in processes)
            {
                // Title comparison is exact and case-sensitive. A process with no visible main
                // window has an empty title and never matches.
                if (process.MainWindowTitle.Equals(mainWindowTitle))
                {
                    matchProcess = process;
                    break;
                }
            }
            if (matchProcess != null)
                matchProcess.CloseMainWindow();
        }

        /// <summary>
        /// Selects the named scheme in the PWMUI window if it is listed, then opens the OS power
        /// options and reads which plan its advanced-settings dropdown marks as active. It returns
        /// true only when that plan name equals schemeName exactly. The numeric parameters are not
        /// read here.
        /// </summary>
        public static bool PowerManagerVerifySchemeAC(string schemeName, int cpuSpeed, int fanCount, double brightness)
        {
            // Set a particular scheme passed in as the default scheme
            AutomationElement appElement = BIOSFunctions.GetPowerManagerOpenIfNotAvailable();

            AutomationElement modeExpandButton = BIOSFunctions.GetControlByAutomationId(appElement, "Button_4");
            AutomationElement.AutomationElementInformation modeName = modeExpandButton.Current;
            string currentModeName = modeName.Name;

            if (currentModeName.Equals("Basic"))
            {
                // Do Nothing, we are already in "Advanced"
            }
            else if (currentModeName.Equals("Advanced"))
            {
                BIOSFunctions.Click(modeExpandButton);
            }
            // If the scheme is not listed, nothing is selected, and the check below reports
            // whatever plan the OS already has active.
            AutomationElement newSchemeButton = BIOSFunctions.GetControlByName(appElement, schemeName);
            if(newSchemeButton != null)
            {
                BIOSFunctions.Click(newSchemeButton);
                Thread.Sleep(1000);
            }

            // Opens a fresh OS power options window. The result depends on "Advanced settings"
            // being present in it.
            AutomationElement osPowerOptions = BIOSFunctions.GetOSPowerOptionsOpenIfNotAvailable();
            AutomationElement advancedSettingsElement = BIOSFunctions.GetControlByName(osPowerOptions, "Advanced settings");

            Thread.Sleep(2000);
            // GetComboBoxSelection returns the full item text, such as "Balanced [Active]", or an
            // empty string when no item is marked active.
            AutomationElement powerPlanDropDown = BIOSFunctions.GetControlByAutomationId(advancedSettingsElement, "1104");
            string currentPowerPlan = BIOSFunctions.GetComboBoxSelection(powerPlanDropDown);
            string currentPowerPlanName = string.Empty;
            // Strips the bracketed suffix: for "Balanced [Active]", IndexOf("[") is 9,
            // Substring(0, 9) gives "Balanced " and Trim gives "Balanced". Any non-empty selection
            // contains "[Active]", so IndexOf never returns -1 here. An empty selection leaves the
            // name empty, so the method returns false unless schemeName is also empty.
            if (!currentPowerPlan.Equals(string.Empty))
                currentPowerPlanName = currentPowerPlan.Substring(0, currentPowerPlan.IndexOf("[")).Trim();

            return currentPowerPlanName == schemeName;
        }

        /// <summary>
        /// Returns the text of the first list item whose name contains "[Active]", or an empty
        /// string when none does. The combo box must have a direct List child, because the item
        /// search runs on that child.
        /// </summary>
        public static string GetComboBoxSelection(AutomationElement comboElement)
        {
            AutomationElement listItemsElement = comboElement.FindFirst(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.List));
            AutomationElementCollection listItems = listItemsElement.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem));
            foreach (AutomationElement item in listItems)
            {
                if (item.Current.Name.Contains("[Active]"))
                    return item.Current.Name;

            }
            return string.Empty;
        }

        /// <summary>
        /// Finds the first descendant of the given control type, or null when none exists. The
        /// element itself is not considered, only elements below it.
        /// </summary>
        public static AutomationElement GetControlByControlType(AutomationElement appElement, ControlType ctrlType)
        {
            return appElement.FindFirst(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ctrlType));
        }

        /// <summary>
        /// Starts control.exe with "powercfg.cpl,,3" on every call, whether or not the window is
        /// already open. After a pause it returns the first top-level window titled "Power
        /// Options".
        /// </summary>
        public static AutomationElement GetOSPowerOptionsOpenIfNotAvailable()
        {
            Process.Start(new ProcessStartInfo("C:\\Windows\\System32\\control.exe", "powercfg.cpl,,3"));

            AutomationElement appElement = AutomationElement.RootElement;

            Thread.Sleep(2000);
            // Searches only direct children of the desktop root, so the dialog must appear as a
            // top-level window within the two-second wait. With no match, indexing the empty
            // collection below fails.
            AutomationElementCollection keyWords = appElement.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.NameProperty, "Power Options"));

            Thread.Sleep(2000);
            return keyWords[0];
        }

        /// <summary>
        /// Creates a scheme named schemeName in the PWMUI window and applies it. cpuSpeed and
        /// fanCount are zero-based item indexes in the wizard's combo boxes, and brightness is
        /// written to every slider with automation id "Slider_1". The scheme is deleted first, so
        /// repeated runs replace it instead of adding a duplicate.
        /// </summary>
        public static void PowerManagerApplyNewSchemeAC(string schemeName, int cpuSpeed, int fanCount, double brightness)
        {
            // Apply a new plan passed in as the default scheme
            BIOSFunctions.DeletePowerScheme(schemeName);

            // DeletePowerScheme closes the window when it deletes something, so the window is
            // fetched again here. It may be reopened with a 10-second wait.
            AutomationElement appElement = BIOSFunctions.GetPowerManagerOpenIfNotAvailable();

            AutomationElement modeExpandButton = BIOSFunctions.GetControlByAutomationId(appElement, "Button_4");
            AutomationElement.AutomationElementInformation modeName = modeExpandButton.Current;
            string currentModeName = modeName.Name;

            if (currentModeName.Equals("Basic"))
            {
                // Do Nothing, we are already in "Advanced"
            }
            else if (currentModeName.Equals("Advanced"))
            {
                BIOSFunctions.Click(modeExpandButton);
            }

            // Since scheme does not exist create a new scheme
            AutomationElement maximumPerformance = BIOSFunctions.GetControlByName(appElement, "Maximum Performance");
            BIOSFunctions.Click(maximumPerformance);

            Thread.Sleep(1000);

            AutomationElement saveButton = BIOSFunctions.GetControlByAutomationIdandName(appElement, "Button_7", "Apply");
            BIOSFunctions.Click(saveButton);

            Thread.Sleep(1000);

            // Repeats the delete sequence in case the scheme is still listed. Without this, the
            // wizard would be asked to create a name that already exists.
            AutomationElement schemeToDelete = BIOSFunctions.GetControlByName(appElement, schemeName);
            if (schemeToDelete != null)
            {
                BIOSFunctions.Click(schemeToDelete);

                Thread.Sleep(1000);
                AutomationElement deleteButton = BIOSFunctions.GetControlByAutomationIdandName(appElement, "Button_2", "Delete");
                BIOSFunctions.Click(deleteButton);

                Thread.Sleep(1000);

                AutomationElement confirmDialog = BIOSFunctions.GetControlByName(appElement, "Power Manager");
                AutomationElement Yesbutton = BIOSFunctions.GetControlByName(confirmDialog, "Yes");
                BIOSFunctions.Click(Yesbutton);

                Thread.Sleep(1000);
            }

            AutomationElement NewButton = BIOSFunctions.GetControlByName(appElement, "New");
            BIOSFunctions.Click(NewButton);


            // The creation wizard is looked up as a descendant of the main window element. The
            // fields below are then searched only inside it.
            AutomationElement newSchemeDialog = BIOSFunctions.GetControlByName(appElement, "Create Power Plan");
              
            Thread.Sleep(1000);
            AutomationElement textBox = BIOSFunctions.GetControlByAutomationIdandName(newSchemeDialog, "TextBox_1", "Plan name:");
            BIOSFunctions.FillTextBox(textBox, schemeName);

            // Both combo boxes share automation id "PWMUI:PMComboBox_2", so the name in each
            // condition is what tells them apart, underscores included.
            AutomationElement cmpspeedList = BIOSFunctions.GetControlByAutomationIdandName(newSchemeDialog,
                "PWMUI:PMComboBox_2", "Maximum _CPU Speed:");
            BIOSFunctions.SetComboBoxItem(cmpspeedList, cpuSpeed);

            AutomationElement optFanControl = BIOSFunctions.GetControlByAutomationIdandName(newSchemeDialog,
                "PWMUI:PMComboBox_2", "Optimize _fan control to:");
            BIOSFunctions.SetComboBoxItem(optFanControl, fanCount);

            // Every slider matching the id gets the same value. The number of sliders depends on
            // what the dialog shows.
            AutomationElementCollection Sliders = BIOSFunctions.GetAllControlsByAutomationId(newSchemeDialog, "Slider_1");
            foreach (AutomationElement s in Sliders)
                BIOSFunctions.SetSliderValue(s, brightness);

            // The wizard is advanced four times with "Next >" and closed with "Finish" on the same
            // button id. Each lookup happens after a one-second pause so that the button for the
            // current page is found.
            AutomationElement NextButton = BIOSFunctions.GetControlByAutomationIdandName(newSchemeDialog, "Button_6", "Next >");
            BIOSFunctions.Click(NextButton);

            Thread.Sleep(1000);

            NextButton = BIOSFunctions.GetControlByAutomationIdandName(newSchemeDialog, "Button_6", "Next >");
            BIOSFunctions.Click(NextButton);

            Thread.Sleep(1000);

            NextButton = BIOSFunctions.GetControlByAutomationIdandName(newSchemeDialog, "Button_6", "Next >");
            BIOSFunctions.Click(NextButton);

            Thread.Sleep(1000);

            NextButton = BIOSFunctions.GetControlByAutomationIdandName(newSchemeDialog, "Button_6", "Next >");
            BIOSFunctions.Click(NextButton);

            Thread.Sleep(1000);

            NextButton = BIOSFunctions.GetControlByAutomationIdandName(newSchemeDialog, "Button_6", "Finish");
            BIOSFunctions.Click(NextButton);
            Thread.Sleep(1000);

            // After the wizard closes, the new scheme is selected, applied and confirmed with OK
            // in the main window.
            AutomationElement schemeElement = BIOSFunctions.GetControlByName(appElement, schemeName);
            BIOSFunctions.Click(schemeElement);
            Thread.Sleep(1000);

            saveButton = BIOSFunctions.GetControlByAutomationIdandName(appElement, "Button_7", "Apply");
            BIOSFunctions.Click(saveButton);

            Thread.Sleep(1000);

            AutomationElement okButton = BIOSFunctions.GetControlByAutomationIdandName(appElement, "Button_6", "OK");
            BIOSFunctions.Click(okButton);

            Thread.Sleep(1000);
        }

        /// <summary>
        /// Writes the value through the slider's RangeValuePattern. The element must support that
        /// pattern, and the value must fall between the slider's minimum and maximum for the write
        /// to be accepted.
        /// </summary>
        public static void SetSliderValue(AutomationElement sliderElement, double value)
        {
            // Set value on slider passed in
            RangeValuePattern rangeValuePattern = sliderElement.GetCurrentPattern(RangeValuePattern.Pattern) as RangeValuePattern;
            rangeValuePattern.SetValue(value);
        }

        /// <summary>
        /// Reads the current value through RangeValuePattern. It is used to read the start and stop
        /// charge thresholds.
        /// </summary>
        public static double GetSliderValue(AutomationElement sliderElement)
        {
            // Get value on slider passed in
            RangeValuePattern rangeValuePattern = sliderElement.GetCurrentPattern(RangeValuePattern.Pattern) as RangeValuePattern;
            return rangeValuePattern.Current.Value;
        }

        /// <summary>
        /// Replaces the whole text of an editable control through ValuePattern. It does not type
        /// keystrokes.
        /// </summary>
        public static void FillTextBox(AutomationElement textElement, string textBoxText)
        {
            // Set Text on textbox passed in
            ValuePattern valuePatern = textElement.GetCurrentPattern(ValuePattern.Pattern) as ValuePattern;
            valuePatern.SetValue(textBoxText);
        }

        /// <summary>
        /// Selects the item at the zero-based index itemCount, counting only ListItem elements that
        /// are direct children of the combo box. For example, 0 picks the first item. An index at
        /// or beyond the item count fails, and an item without SelectionItemPattern is left
        /// unselected with no error.
        /// </summary>
        public static void SetComboBoxItem(AutomationElement comboElement, int itemCount)
        {
            // Select an item by the index passed in on Combobox passed in
            AutomationElementCollection listItems = comboElement.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem));
            ExpandCollapsePattern expPat = (ExpandCollapsePattern)comboElement.GetCurrentPattern(ExpandCollapsePattern.Pattern);
            expPat.Expand();

            AutomationElement item = listItems[itemCount];
            Object sIPat = null;
            if (item.TryGetCurrentPattern(SelectionItemPattern.Pattern, out sIPat))
            {
                SelectionItemPattern selIPat = (SelectionItemPattern)sIPat;
                selIPat.Select();
            }
        }

        /// <summary>
        /// Returns the PWMUI main window titled "Power Manager" if one is running. Otherwise it
        /// starts the executable, waits 10 seconds and looks again. It can still return null if the
        /// window has not appeared by then, and callers use the result without checking.
        /// </summary>
        public static AutomationElement GetPowerManagerOpenIfNotAvailable()
        {
            // Return Power Manager if it is already open else open it and return
            AutomationElement powerManagerWindow = BIOSFunctions.GetAutomationElement("PWMUI", "Power Manager");
            if (powerManagerWindow == null)
            {
                Process.Start(new ProcessStartInfo("C:\\Program Files\\ThinkPad\\Utilities\\PWMUI.EXE"));
                Thread.Sleep(10000);
                powerManagerWindow = BIOSFunctions.GetAutomationElement("PWMUI", "Power Manager");
            }

            return powerManagerWindow;
        }

        /// <summary>
        /// Counts ListItem elements that are direct children of the combo box. Items nested deeper,
        /// as SetComboBoxItemwithDescendants allows, are not counted.
        /// </summary>
        public static int GetItemCountOfComboBox(AutomationElement comboElement)
        {
            AutomationElementCollection listItems = comboElement.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem));
            return listItems.Count;
        }

        /// <summary>
        /// Returns the slider's upper bound from RangeValuePattern, which callers can use to keep
        /// SetSliderValue within range.
        /// </summary>
        public static double GetMaxRangeOfSlider(AutomationElement sliderElement)
        {
            RangeValuePattern rangeValuePattern = sliderElement.GetCurrentPattern(RangeValuePattern.Pattern) as RangeValuePattern;

            return rangeValuePattern.Current.Maximum;
        }

        /// <summary>
        /// Invokes the element only when it reports itself enabled. A disabled control is skipped
        /// without error, so a sequence can go on after a click that did nothing. The element must
        /// not be null.
        /// </summary>
        public static void Click(AutomationElement clickElement)
        {
            if (clickElement.Current.IsEnabled)
            {
                InvokePattern invokePattern = clickElement.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                if (invokePattern != null)
                    invokePattern.Invoke();
            }
        }

        /// <summary>
        /// Returns the UI Automation element for the main window of the first process with this
        /// name and exact title, or null when none matches. It uses the same title matching as
        /// KillProcess(string, string).
        /// </summary>
        public static AutomationElement GetAutomationElement(string processName, string mainWindowTitle)
        {
            // get the process by process name , get the matching process with the right mian window title
            Process[] processes = Process.GetProcessesByName(processName);
            Process matchProcess = null;
            foreach (Process process in processes)
            {
                if (process.MainWindowTitle.Equals(mainWindowTitle))
                {
                    matchProcess = process;
                    break;
                }
            }

            // Get the automation element of the process handler
            AutomationElement appElement = null;
            if (matchProcess != null)
                appElement = AutomationElement.FromHandle(matchProcess.MainWindowHandle);

            return appElement;
        }

        /// <summary>
        /// Finds the first descendant whose automation id and name both match exactly. It returns
        /// null when there is none. Requiring both lets one id be reused for several buttons, such
        /// as "Button_6" labelled "Next &gt;", "Finish" and "OK".
        /// </summary>
        public static AutomationElement GetControlByAutomationIdandName(AutomationElement appElement, string automationId, string nameOfControl)
        {
            PropertyCondition automationIdCondition = new PropertyCondition(AutomationElement.AutomationIdProperty, automationId);
            PropertyCondition nameCondition = new PropertyCondition(AutomationElement.NameProperty, nameOfControl);
            AndCondition Condition = new AndCondition(automationIdCondition, nameCondition);
            return appElement.FindFirst(TreeScope.Descendants,
                Condition);
        }

        /// <summary>
        /// The parameter holds an automation id, not a display name. The result is the first
        /// descendant with that id, or null.
        /// </summary>
        public static AutomationElement GetControlByAutomationId(AutomationElement appElement, string nameOfControl)
        {
            return appElement.FindFirst(TreeScope.Descendants,
                new PropertyCondition(AutomationElement.AutomationIdProperty, nameOfControl));
        }

        /// <summary>
        /// Returns every descendant with the given automation id. The collection is empty, not
        /// null, when nothing matches.
        /// </summary>
        public static AutomationElementCollection GetAllControlsByAutomationId(AutomationElement appElement, string nameOfControl)
        {
            return appElement.FindAll(TreeScope.Descendants,
                new PropertyCondition(AutomationElement.AutomationIdProperty, nameOfControl));
        }

        /// <summary>
        /// Matches the display name exactly, so the control's visible label must be passed, not its
        /// automation id.
        /// </summary>
        public static AutomationElement GetControlByName(AutomationElement appElement, string nameOfControl)
        {
            return appElement.FindFirst(TreeScope.Descendants,
                new PropertyCondition(AutomationElement.NameProperty, nameOfControl));
        }
        /// <summary>
        /// Opens the OS power options and sets the "Require a password on wakeup" entries to the
        /// first choice in their combo boxes. This happens only for "Plugged in" and "On battery"
        /// entries whose text contains "Yes". It then clicks Apply and OK, which closes the dialog.
        /// </summary>
        public static void PowerOptionsUnSetStandByPassword()
        {
            // Initialize
            AutomationElement osPowerOptions = BIOSFunctions.GetOSPowerOptionsOpenIfNotAvailable();
            AutomationElement requirePassWordOnWakeUpTreeItem = BIOSFunctions.GetControlByNameandControlType(osPowerOptions, "Require a password on wakeup", ControlType.TreeItem);
            // Expanding the parent tree item exposes its child entries. ExpandCollapseItem
            // swallows failures, so a missing item does not stop the method here.
            BIOSFunctions.ExpandCollapseItem(requirePassWordOnWakeUpTreeItem, true);

            // The outer hyperlink element is only a container. Its first descendant of type
            // Hyperlink is what gets invoked, which can make locked settings editable.
            AutomationElement changeUnAvailableButton = GetControlByNameandControlType(osPowerOptions, "Change settings that are currently unavailable", ControlType.Hyperlink);
            if(changeUnAvailableButton != null)
            {
                AutomationElement button = BIOSFunctions.GetControlByControlType(changeUnAvailableButton, ControlType.Hyperlink);
                BIOSFunctions.Click(button);
            }

            // Get All tree items
            AutomationElementCollection treeItems = BIOSFunctions.GetAllDescendantsOfType(requirePassWordOnWakeUpTreeItem, ControlType.TreeItem);
            bool pluggedinYes = false;
            bool batteryYes = false;
            string nameOfTheTreeItem = string.Empty;
            

            // Expand items that matter "Plugged in" & "On battery" & the ones that are set to "Yes";
            foreach (AutomationElement element in treeItems)
            {
                if (element.Current.Name.Contains("Plugged in"))
                {
                    // The item's full text is stored because its combo box carries the same name.
                    // That name is how the editor is found after the item is expanded.
                    nameOfTheTreeItem = element.Current.Name;
                    pluggedinYes = element.Current.Name.Contains("Yes");
                    // Entries whose text lacks "Yes" are left untouched. Index 0 is assumed to be
                    // the "No" choice once the combo appears.
                    if (pluggedinYes) // Do not attempt Unset on never even if attempted it is not there
                    {
                        BIOSFunctions.ExpandCollapseItem(element, true);
                        Thread.Sleep(2000);
                        // The search runs from the dialog root, not from the tree item. The
                        // two-second pause gives the combo box time to appear after expansion.
                        AutomationElement comboBoxpluggedin = BIOSFunctions.GetControlByNameandControlType(osPowerOptions, nameOfTheTreeItem, ControlType.ComboBox);
                        BIOSFunctions.SetComboBoxItemwithDescendants(comboBoxpluggedin,0);
                    }
                }

                if (element.Current.Name.Contains("On battery"))
                {
                    nameOfTheTreeItem = element.Current.Name;
                    batteryYes = element.Current.Name.Contains("Yes");
                    if(batteryYes)  // Do not attempt Unset on never even if attempted it is not there
                    {
                        BIOSFunctions.ExpandCollapseItem(element, true);
                        Thread.Sleep(2000);
                        AutomationElement comboBoxonbattery = BIOSFunctions.GetControlByNameandControlType(osPowerOptions, nameOfTheTreeItem, ControlType.ComboBox);
                        BIOSFunctions.SetComboBoxItemwithDescendants(comboBoxonbattery,0);
                    }
                }

            }

            // Apply
            AutomationElement saveButton = BIOSFunctions.GetControlByAutomationIdandName(osPowerOptions, "12321", "Apply");
            BIOSFunctions.Click(saveButton);

            // Ok
            AutomationElement okButton = BIOSFunctions.GetControlByAutomationIdandName(osPowerOptions, "1", "OK");
            BIOSFunctions.Click(okButton);
        }

        /// <summary>
        /// Returns all descendants of the given control type. The collection is empty, not null,
        /// when there are none.
        /// </summary>
        public static AutomationElementCollection GetAllDescendantsOfType(AutomationElement parentElement, ControlType controlType)
        {
            return parentElement.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, controlType));
        }

        /// <summary>
        /// Expands or collapses the element through ExpandCollapsePattern. Any exception is
        /// swallowed, including a null element, a missing pattern or an element already in the
        /// requested state, so callers get no sign of failure.
        /// </summary>
        public static void ExpandCollapseItem(AutomationElement expandCollapseElement, bool isExpand)
        {
            try
            {
                ExpandCollapsePattern expandCollapsePattern = expandCollapseElement.GetCurrentPattern(ExpandCollapsePattern.Pattern) as ExpandCollapsePattern;
                if (isExpand)
                    expandCollapsePattern.Expand();
                else
                    expandCollapsePattern.Collapse();
            }
            catch
            { }
        }

        /// <summary>
        /// Finds the first descendant that matches both the exact name and the control type, or
        /// returns null. The type narrows the search when a label and its editor share the same
        /// name, as with the tree items and combo boxes above.
        /// </summary>
        public static AutomationElement GetControlByNameandControlType(AutomationElement appElement, string nameOfControl, ControlType controlType)
        {
            PropertyCondition typeCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, controlType);
            PropertyCondition nameCondition = new PropertyCondition(AutomationElement.NameProperty, nameOfControl);
            AndCondition Condition = new AndCondition(typeCondition, nameCondition);
            return appElement.FindFirst(TreeScope.Descendants,
                Condition);
        }

        /// <summary>
        /// Converts the 0.0–1.0 fraction from SystemInformation.PowerStatus to a whole percentage
        /// by truncation. For example, 0.575 × 100 = 57.5 becomes 57.
        /// </summary>
        public static Int32 GetBatteryPercentage()
        {
            PowerStatus pStatus = SystemInformation.PowerStatus;
            Int32 batLifePercent = (Int32)(pStatus.BatteryLifePercent * 100f);
            return batLifePercent;
        }

        /// <summary>
        /// Starts control.exe with "desk.cpl,,1" on every call and returns the first top-level
        /// window titled "Screen Saver Settings". With no such window after the waits, indexing the
        /// empty collection fails.
        /// </summary>
        public static AutomationElement GetScreenSaverSettingsOpenIfNotAvaliable()
        {
            // the "Screen Saver Settings" Dailog is already open The PID will be of the window that opened it

            Process.Start(new ProcessStartInfo("C:\\Windows\\System32\\control.exe", "desk.cpl,,1"));

            AutomationElement appElement = AutomationElement.RootElement;

            Thread.Sleep(2000);
            AutomationElementCollection keyWords = appElement.FindAll(TreeScope.Children, new PropertyCondition(AutomationElement.NameProperty, "Screen Saver Settings"));

            Thread.Sleep(2000);
            return keyWords[0];
        }

        /// <summary>
        /// Opens the screen-saver dialog, selects the first entry in the "Screen saver" combo box,
        /// then clicks Apply and OK.
        /// </summary>
        public static void DisableScreenSaver()
        {
            AutomationElement ScreenSaverSettings = BIOSFunctions.GetScreenSaverSettingsOpenIfNotAvaliable();
            AutomationElement ScreenSaverCombo = BIOSFunctions.GetControlByAutomationIdandName(ScreenSaverSettings, "1300", "Screen saver");
            // The combo box is looked up before this pause but used after it, so it must already
            // exist at lookup time. The pause only delays the selection.
            Thread.Sleep(5000);
            BIOSFunctions.SetComboBoxItemwithDescendants(ScreenSaverCombo, 0);
            AutomationElement Apply = BIOSFunctions.GetControlByAutomationIdandName(ScreenSaverSettings, "12321", "Apply");
            BIOSFunctions.Click(Apply);
            AutomationElement OK = BIOSFunctions.GetControlByAutomationIdandName(ScreenSaverSettings, "1", "OK");
            BIOSFunctions.Click(OK);
        }

        /// <summary>
        /// Same as SetComboBoxItem, except list items are gathered from all descendants. This
        /// covers combo boxes that place their items inside a nested list. The index is zero-based
        /// and counts items in tree order.
        /// </summary>
        public static void SetComboBoxItemwithDescendants(AutomationElement comboElement, int itemCount)
        {
            // Select an item by the index passed in on Combobox passed in
            AutomationElementCollection listItems = comboElement.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.ListItem));
            ExpandCollapsePattern expPat = (ExpandCollapsePattern)comboElement.GetCurrentPattern(ExpandCollapsePattern.Pattern);
            expPat.Expand();

            AutomationElement item = listItems[itemCount];
            Object sIPat = null;
            if (item.TryGetCurrentPattern(SelectionItemPattern.Pattern, out sIPat))
            {
                SelectionItemPattern selIPat = (SelectionItemPattern)sIPat;
                selIPat.Select();
            }
        }

        /// <summary>
        /// Kills every PWMUI process, restarts the program and opens its Battery Maintenance
        /// dialog. The fresh start means the view toggle and tab are found in a known state. The
        /// return value is the dialog element, or null if no Battery Maintenance window is found.
        /// </summary>
        public static AutomationElement GetBatteryMaintenanceDialog()
        {
            // Open the battery maintenance dailog in the power manager
            BIOSFunctions.KillProcess("PWMUI");
            AutomationElement PowerManager = BIOSFunctions.GetPowerManagerOpenIfNotAvailable();
            AutomationElement PowerManagerAdvanced = BIOSFunctions.GetControlByAutomationId(PowerManager, "Button_4");
            AutomationElement.AutomationElementInformation SettingsElement = PowerManagerAdvanced.Current;
            string SettingsElementName = SettingsElement.Name;

            if (SettingsElementName.Equals("Basic"))
            {
                // Do Nothing, we are already in "Advanced"
            }
            else if (SettingsElementName.Equals("Advanced"))
            {
                BIOSFunctions.Click(PowerManagerAdvanced);
            }

            // The Battery tab is activated through SelectionItemPattern rather than clicked. The
            // maintenance button is then searched inside the tab element.
            AutomationElement BatteryTab = BIOSFunctions.GetControlByNameandControlType(PowerManager, "Battery", ControlType.TabItem);
            BIOSFunctions.SelectSelectionItem(BatteryTab);

            AutomationElement BatMaintenanceButton = BIOSFunctions.GetControlByAutomationIdandName(BatteryTab, "Button_1", "Battery Maintenance...");
            BIOSFunctions.Click(BatMaintenanceButton);
            Thread.Sleep(5000);
            // The dialog is looked up as a descendant of the main window, so it must appear under
            // that element within five seconds.
            AutomationElement batterymaintdialog = BIOSFunctions.GetControlByNameandControlType(PowerManager, "Battery Maintenance", ControlType.Window);
            Thread.Sleep(5000);

            return batterymaintdialog;
        }

        /// <summary>
        /// Selects a tab, radio button or tree item through SelectionItemPattern. The element must
        /// not be null and must support the pattern.
        /// </summary>
        public static void SelectSelectionItem(AutomationElement selectionElement)
        {
            SelectionItemPattern selectionPattern = selectionElement.GetCurrentPattern(SelectionItemPattern.Pattern) as SelectionItemPattern;
            selectionPattern.Select();
        }

        /// <summary>
        /// Reopens the maintenance dialog and returns the values of the start and stop sliders. The
        /// dialog is left open and not confirmed.
        /// </summary>
        public static void GetChargePercentage(out double start, out double stop)
        {
            // Get the charge percentage in the dialog opened from battery maintenance
            AutomationElement batterymaintdialog = BIOSFunctions.GetBatteryMaintenanceDialog();
            AutomationElement RadioStartChargeperButton = BIOSFunctions.GetControlByAutomationId(batterymaintdialog, "2113");
            // The radio button is selected before the sliders are read. The two sliders are then
            // found by their fixed automation ids.
            BIOSFunctions.SelectSelectionItem(RadioStartChargeperButton);
            AutomationElement StartCharingSlider = BIOSFunctions.GetControlByAutomationId(batterymaintdialog, "2125");
            start = BIOSFunctions.GetSliderValue(StartCharingSlider);
            AutomationElement StopCharingSlider = BIOSFunctions.GetControlByAutomationId(batterymaintdialog, "2127");
            stop = BIOSFunctions.GetSliderValue(StopCharingSlider);
        }

        /// <summary>
        /// Reopens the maintenance dialog, writes the start and stop slider values and confirms
        /// with OK. It then clicks OK in the main window. Each value must lie within its slider's
        /// range.
        /// </summary>
        public static void SetChargePercentage(double start, double stop)
        {
            AutomationElement batterymaintdialog = BIOSFunctions.GetBatteryMaintenanceDialog();
            AutomationElement RadioStartChargeperButton = BIOSFunctions.GetControlByAutomationId(batterymaintdialog, "2113");
            BIOSFunctions.SelectSelectionItem(RadioStartChargeperButton);
            AutomationElement StartCharingSlider = BIOSFunctions.GetControlByAutomationId(batterymaintdialog, "2125");
            BIOSFunctions.SetSliderValue(StartCharingSlider, start);
            AutomationElement StopCharingSlider = BIOSFunctions.GetControlByAutomationId(batterymaintdialog, "2127");
            BIOSFunctions.SetSliderValue(StopCharingSlider, stop);
            AutomationElement OKButton = BIOSFunctions.GetControlByAutomationIdandName(batterymaintdialog, "1", "OK");
            BIOSFunctions.Click(OKButton);

            // After the dialog closes, the main window is fetched again by process and title. Its
            // "Button_6" OK button confirms the change.
            AutomationElement PowerManager = BIOSFunctions.GetPowerManagerOpenIfNotAvailable();
            OKButton = BIOSFunctions.GetControlByAutomationIdandName(PowerManager, "Button_6", "OK");
            BIOSFunctions.Click(OKButton);
        }

        /// <summary>
        /// Overload that force-kills every process with this name and waits for each to exit before
        /// moving on. Unlike the two-argument overload, it ignores window titles and gives windows
        /// no chance to close normally.
        /// </summary>
        public static void KillProcess(string processName)
        {
            Process[] matches = Process.GetProcessesByName(processName);
            foreach(Process p in matches)
            {
                p.Kill();
                p.WaitForExit();
            }

        }

        /// <summary>
        /// Opens the OS power options and writes sleepTime to the "Sleep after" slider for the
        /// "Plugged in" and "On battery" entries. Entries whose text contains "Never" are skipped.
        /// It then clicks Apply and OK.
        /// </summary>
        public static void SetPluggedinSleepToSeconds(double sleepTime)
        {
            // Initialize
            AutomationElement osPowerOptions = BIOSFunctions.GetOSPowerOptionsOpenIfNotAvailable();

            AutomationElement changeUnAvailableButton = GetControlByNameandControlType(osPowerOptions, "Change settings that are currently unavailable", ControlType.Hyperlink);
            if (changeUnAvailableButton != null)
            {
                AutomationElement button = BIOSFunctions.GetControlByControlType(changeUnAvailableButton, ControlType.Hyperlink);
                BIOSFunctions.Click(button);
            }
            AutomationElement sleepTreeItem = BIOSFunctions.GetControlByNameandControlType(osPowerOptions, "Sleep", ControlType.TreeItem);
            // Expanding "Sleep" exposes "Sleep after", which is searched only under the Sleep
            // item. The three-second pause gives its children time to appear.
            BIOSFunctions.ExpandCollapseItem(sleepTreeItem, true);
            Thread.Sleep(3000);
            AutomationElement sleepAfterTreeItem =  BIOSFunctions.GetControlByNameandControlType(sleepTreeItem, "Sleep after", ControlType.TreeItem);
            BIOSFunctions.ExpandCollapseItem(sleepAfterTreeItem, true);

            // Get All tree items
            AutomationElementCollection treeItems = BIOSFunctions.GetAllDescendantsOfType(sleepAfterTreeItem, ControlType.TreeItem);
            bool pluggedinYes = false;
            bool batteryYes = false;
            string nameOfTheTreeItem = string.Empty;


            // Select items that matter "Plugged in" & "On battery" & the ones that are NOT "Never";
            foreach (AutomationElement element in treeItems)
            {
                if (element.Current.Name.Contains("Plugged in"))
                {
                    nameOfTheTreeItem = element.Current.Name;
                    // Despite the variable's name, it is true when the entry reads "Never", and
                    // such entries are skipped.
                    pluggedinYes = element.Current.Name.Contains("Never");
                    if (!pluggedinYes) // Do not attempt to Set on never 
                    {
                        // The entry is selected first, and the slider with id "1107" is looked up
                        // again after each selection instead of reusing an earlier element. The
                        // same id is used for both entries.
                        BIOSFunctions.SelectSelectionItem(element);
                        Thread.Sleep(2000);
                        AutomationElement sleepAfterIndicator = BIOSFunctions.GetControlByAutomationId(osPowerOptions, "1107"); // sleep after slider indicator
                        BIOSFunctions.SetSliderValue(sleepAfterIndicator, sleepTime);
                    }
                }

                if (element.Current.Name.Contains("On battery"))
                {
                    nameOfTheTreeItem = element.Current.Name;
                    batteryYes = element.Current.Name.Contains("Never");
                    if (!batteryYes)  // Do not attempt Set on never 
                    {
                        BIOSFunctions.SelectSelectionItem(element);
                        Thread.Sleep(2000);
                        AutomationElement sleepAfterBatteryIndicator = BIOSFunctions.GetControlByAutomationId(osPowerOptions, "1107"); // bettry sleep slider indicator
                        BIOSFunctions.SetSliderValue(sleepAfterBatteryIndicator, sleepTime);
                    }
                }

            }

            // Apply
            AutomationElement saveButton = BIOSFunctions.GetControlByAutomationIdandName(osPowerOptions, "12321", "Apply");
            BIOSFunctions.Click(saveButton);

            // Ok
            AutomationElement okButton = BIOSFunctions.GetControlByAutomationIdandName(osPowerOptions, "1", "OK");
            BIOSFunctions.Click(okButton);
        }

        /// <summary>
        /// Application.Run starts a message loop on the calling thread and blocks until the form
        /// closes.
        /// </summary>
        public static void ShowCPUSpeedForm()
        {
            Application.Run(new CPUSpeedForm());           
        }

        /// <summary>
        /// Reads CurrentClockSpeed, which WMI reports in MHz, for the processor with DeviceID
        /// "CPU0" only. The boxed value is unboxed to uint before conversion, and the WMI object is
        /// disposed before the result is returned.
        /// </summary>
        public static int CPUSpeed()
        {
            ManagementObject managementObject = new ManagementObject("Win32_Processor.DeviceID='CPU0'");
            uint cpuClockSpeed = (uint)(managementObject["CurrentClockSpeed"]);
            managementObject.Dispose();
            return Convert.ToInt32(cpuClockSpeed);
        }

        /// <summary>
        /// Runs a program without a window and returns everything it wrote to standard output once
        /// it exits. Standard error is not captured.
        /// </summary>
        public static string StartProcess(string processName, string arguments) 
        {
            Process p = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.Arguments = arguments;
            startInfo.CreateNoWindow = true;
            startInfo.FileName = processName;
            startInfo.RedirectStandardOutput = true;
            // UseShellExecute must be false for RedirectStandardOutput to work.
            startInfo.UseShellExecute = false;
            p.StartInfo = startInfo;
            p.Start();
            // Output is read to the end before WaitForExit. Waiting first could block forever once
            // the child fills the pipe buffer and stalls on its next write.
            string textResult = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            p.Dispose();
            return textResult;
        }
    }
}

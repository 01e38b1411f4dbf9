// Stand-in for the maker's WPF controls (LibCyretra.Aos.UI.WpfControls): plain WPF controls with
// the members this tree sets and reads. Visual parts stay plain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using LibCyretra.Aos.Base;
using LibCyretra.Aos.Catching;

namespace LibCyretra.Aos.UI.WpfControls {
    /// <summary>
    /// The check of a field, run when the focus leaves the field and its inner parts. A check that fails
    /// puts the focus back in its own field, and no other field's check runs while it is put back.
    /// </summary>
    static class GSFieldCheck {
        static bool _PuttingFocusBack;

        internal static void Attach<T>(Control valField, Action<T> valRaiseValidating) where T : CancelEventArgs, new() {
            valField.AddHandler(UIElement.LostFocusEvent, new RoutedEventHandler((s, e) => {
                if (_PuttingFocusBack || valField.IsKeyboardFocusWithin) {
                    return;
                }
                T vArgs = new T();
                valRaiseValidating(vArgs);
                if (vArgs.Cancel) {
                    _PuttingFocusBack = true;
                    valField.Dispatcher.BeginInvoke(new Action(() => {
                        try {
                            valField.Focus();
                        } finally {
                            _PuttingFocusBack = false;
                        }
                    }));
                }
            }));
        }
    }

    /// <summary>A text box that raises Validating when it loses the focus; Cancel keeps the focus in it.</summary>
    public class GSTextBoxWpf : TextBox {
        public event CancelEventHandler Validating;

        public GSTextBoxWpf() {
            GSFieldCheck.Attach<CancelEventArgs>(this, e => {
                if (Validating != null) {
                    Validating(this, e);
                }
            });
        }
    }

    public class GSTextAreaWpf : GSTextBoxWpf {
        public GSTextAreaWpf() {
            AcceptsReturn = true;
            TextWrapping = TextWrapping.Wrap;
        }
    }

    /// <summary>A box for a number; Value reads and writes the text as a decimal.</summary>
    public class GSNumericBoxWpf : GSTextBoxWpf {
        public decimal Value {
            get { return LibConvert.ToDec(Text); }
            set { Text = value.ToString(CultureInfo.InvariantCulture); }
        }
    }

    public class DatePickerCancelEventArgs : CancelEventArgs {
    }

    /// <summary>A date picker; Date is the selected date.</summary>
    public class GSDatePickerWpf : DatePicker {
        public DateTime Date {
            get { return SelectedDate ?? LibDate.EmptyDate(); }
            set { SelectedDate = value; }
        }

        public event EventHandler<DatePickerCancelEventArgs> Validating;

        public GSDatePickerWpf() {
            GSFieldCheck.Attach<DatePickerCancelEventArgs>(this, e => {
                if (Validating != null) {
                    Validating(this, e);
                }
            });
        }
    }

    /// <summary>An item of a combo box: the text shown and the value kept.</summary>
    public class LibGSCmbGenericItem {
        public string Text { get; set; }
        public string Value { get; set; }

        public override string ToString() {
            return Text;
        }
    }

    /// <summary>
    /// A combo box filled with an enumeration's members (number and description); on a search panel
    /// its chosen item's value is a criterion.
    /// </summary>
    public class GSComboBoxWpf : ComboBox, IGSSearchField {
        public event CancelEventHandler Validating;

        public GSComboBoxWpf() {
            GSFieldCheck.Attach<CancelEventArgs>(this, e => {
                if (Validating != null) {
                    Validating(this, e);
                }
            });
        }

        public void Fill(IEnumerable<KeyValuePair<int, string>> valValues) {
            Items.Clear();
            foreach (KeyValuePair<int, string> vValue in valValues) {
                Items.Add(new LibGSCmbGenericItem { Text = vValue.Value, Value = vValue.Key.ToString(CultureInfo.InvariantCulture) });
            }
        }

        public int SelectedItemToInt() {
            LibGSCmbGenericItem vItem = SelectedItem as LibGSCmbGenericItem;
            return vItem == null ? 0 : LibConvert.ToInt(vItem.Value);
        }

        public void SelectItem(object valValue) {
            string vValue = Convert.ToInt32(valValue).ToString(CultureInfo.InvariantCulture);
            SelectedItem = Items.OfType<LibGSCmbGenericItem>().FirstOrDefault(i => i.Value == vValue);
        }

        public LibSearchDefaultValues Criterion() {
            LibGSCmbGenericItem vItem = SelectedItem as LibGSCmbGenericItem;
            return new LibSearchDefaultValues(GSSearchFields.Column(Name), vItem == null ? "" : vItem.Value, false, typeof(int));
        }

        /// <summary>Refuses a text typed in the combo that is none of its items.</summary>
        public void ValidateTextInCombo() {
            if (!Items.OfType<LibGSCmbGenericItem>().Any(i => i.Text == Text)) {
                throw new CyretraException(LibResText.InfoInvalidFieldValue(Regex.Replace(GSSearchFields.Column(Name), "\\B([A-Z])", " $1")));
            }
        }
    }

    /// <summary>Shows who changed the record last and when.</summary>
    public class GSLabelLastModifiedWpf : Label {
        public string SomeoneModifiedIt { get; set; }

        public void SetContent(string valNombreOperador, DateTime valFechaUltimaModificacion) {
            Content = LibString.IsNullOrEmpty(valNombreOperador, true) ? "" : valNombreOperador + " " + (SomeoneModifiedIt ?? "en") + " " + LibConvert.ToStr(valFechaUltimaModificacion);
        }
    }

    /// <summary>A field of a search panel: the column it filters, from its name without the txt prefix.</summary>
    public interface IGSSearchField {
        LibSearchDefaultValues Criterion();
    }

    public class GSTextBoxWpfSch : TextBox, IGSSearchField {
        public LibSearchDefaultValues Criterion() {
            return new LibSearchDefaultValues(GSSearchFields.Column(Name), Text, true, typeof(string));
        }
    }

    public class GSNumericBoxWpfSch : TextBox, IGSSearchField {
        public LibSearchDefaultValues Criterion() {
            return new LibSearchDefaultValues(GSSearchFields.Column(Name), LibString.IsNullOrEmpty(Text, true) ? "" : LibConvert.ToDec(Text).ToString(CultureInfo.InvariantCulture), false, typeof(decimal));
        }
    }

    public class GSDateSearchBoxWpf : DatePicker, IGSSearchField {
        public LibSearchDefaultValues Criterion() {
            return new LibSearchDefaultValues(GSSearchFields.Column(Name), SelectedDate.HasValue ? "'" + LibConvert.ToStr(SelectedDate.Value) + "'" : "", false, typeof(DateTime));
        }
    }

    /// <summary>The criteria of a search panel: one for each search field with a value.</summary>
    public static class GSSearchFields {
        internal static string Column(string valControlName) {
            return new string((valControlName ?? "").SkipWhile(char.IsLower).ToArray());
        }

        public static List<LibSearchDefaultValues> Criteria(DependencyObject valPanel) {
            List<LibSearchDefaultValues> vResult = new List<LibSearchDefaultValues>();
            foreach (object vChild in LogicalTreeHelper.GetChildren(valPanel)) {
                IGSSearchField vField = vChild as IGSSearchField;
                if (vField != null) {
                    vResult.Add(vField.Criterion());
                } else if (vChild is DependencyObject) {
                    vResult.AddRange(Criteria((DependencyObject)vChild));
                }
            }
            return vResult;
        }
    }

}

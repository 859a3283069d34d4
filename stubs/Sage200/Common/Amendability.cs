// Stand-in for Sage 200: the screen amendment wrappers that Sage 200 puts around its Windows Forms
// screens, here over any Form.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Sage.Common.Amendability
{
    public class AmendableForm
    {
        private readonly Form _form;

        public AmendableForm(Form form)
        {
            _form = form;
            _form.FormClosing += (sender, e) => Closing?.Invoke(this, e);
        }

        public event CancelEventHandler Closing;

        public AmendableControl FindControlByName(string name)
        {
            var control = _form.Controls.Find(name, true).FirstOrDefault();
            return control == null ? null : new AmendableControl(control);
        }
    }

    public class AmendableControl
    {
        public AmendableControl(Control control)
        {
            UnderlyingControl = control;
            Controls = new AmendableControlCollection(control.Controls);
        }

        public Control UnderlyingControl { get; }

        public string Text => UnderlyingControl.Text;

        public AmendableControlCollection Controls { get; }
    }

    public class AmendableControlCollection : IEnumerable
    {
        private readonly Control.ControlCollection _controls;

        internal AmendableControlCollection(Control.ControlCollection controls)
        {
            _controls = controls;
        }

        public int Count => _controls.Count;

        public AmendableControl this[int index] => new AmendableControl(_controls[index]);

        public AmendableControl this[string name] => _controls[name] is Control control ? new AmendableControl(control) : null;

        /// <summary>
        /// Creates a control of the type with this full name, from any loaded assembly.
        /// </summary>
        public int Add(string typeName, string name)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(typeName)).First(found => found != null);
            var control = (Control)Activator.CreateInstance(type);
            control.Name = name;
            _controls.Add(control);
            return _controls.IndexOf(control);
        }

        public IEnumerator GetEnumerator()
        {
            return _controls.Cast<Control>().Select(control => new AmendableControl(control)).GetEnumerator();
        }
    }
}

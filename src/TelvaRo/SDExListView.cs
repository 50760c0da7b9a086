/*
 * A ListView subclass whose private constructor means it can only be created from inside the class
 * itself, and whose finalizer and event handlers all have empty bodies, so it adds no behavior to
 * ListView.
 */
using System;
using System.Windows.Forms;

namespace TelvaRo
{
    internal class SDExListView : ListView
    {
        private SDExListView()
        {
        }
        ~SDExListView()
        {
        }
        private void CmbKeyPress(Object sender, KeyPressEventArgs e)
        {
        }
        private void CmbSelected(Object sender, EventArgs e)
        {
        }
        private void CmbFocusOver(Object sender, EventArgs e)
        {
        }
        public void SMKDoubleClick(Object sender, EventArgs e)
        {
        }
        public void SMKMouseDown(Object sender, MouseEventArgs e)
        {
        }
    }
}

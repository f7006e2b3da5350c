/*
 * Runs a window stacking one ProxyItemControl row per command-line key, sized to fit the rows; the
 * tests build the same form through CreateForm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ProxyHost;

namespace ProxyHostExample
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(CreateForm(args));
        }

        // One row per key: "Proxy 1", "Proxy 2", ... on local ports 10001, 10002, ...; one row with an
        // empty key when none is given.
        public static Form CreateForm(string[] keys)
        {
            if (keys.Length == 0)
            {
                keys = new string[] { "" };
            }
            List<string> regions = new List<string> { "Random", "1:Region 1", "2:Region 2" };
            Form form = new Form();
            form.Text = "ProxyHost";
            for (int i = 0; i < keys.Length; i++)
            {
                ProxyItemControl row = new ProxyItemControl("Proxy " + (i + 1), "", 10001 + i, regions, keys[i]);
                row.Location = new Point(0, i * row.Height);
                form.Controls.Add(row);
            }
            // keys is never empty here, so the last row exists; being lowest in the stack, its
            // Right and Bottom give the client size, e.g. three rows 40 high end at Bottom 120.
            Control last = form.Controls[keys.Length - 1];
            form.ClientSize = new Size(last.Right, last.Bottom);
            return form;
        }
    }
}

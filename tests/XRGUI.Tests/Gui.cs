using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XRGUI.Tests
{
    /// <summary>
    /// The main window as the start creates it behind the licence check, on a temporary copy of
    /// data/ (or on aRoot, for a new start on the same files).
    /// </summary>
    public sealed class Gui : IDisposable
    {
        public readonly string Root;
        public readonly XRGMainForm Form;

        public Gui(string aRoot = null, EXR_ApplicationFlow aAppType = EXR_ApplicationFlow.EXRG_PE)
        {
            Root = aRoot ?? CopyData();
            Environment.SetEnvironmentVariable("M3DLRoot", Root);
            Form = new XRGMainForm(aAppType);
            Form.Show();
            Pump();
        }

        public XRGUIMain Main { get { return Form.GUI; } }

        public string Messages { get { return Find<RichTextBox>(Main.DMsgArea).Text; } }

        /// <summary>A copy of the files under aFrom (data/ when null), as a new start would find them.</summary>
        public static string CopyData(string aFrom = null)
        {
            aFrom = aFrom ?? DataDir();
            string to = Path.Combine(Path.GetTempPath(), "xrgui-" + Guid.NewGuid().ToString("N"));
            foreach (string dir in Directory.GetDirectories(aFrom, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(to + dir.Substring(aFrom.Length));
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(aFrom, "*", SearchOption.AllDirectories))
                File.Copy(file, to + file.Substring(aFrom.Length));
            return to;
        }

        static string DataDir()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "data", "XDConfig.dat")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return Path.Combine(dir, "data");
        }

        public static void Pump()
        {
            for (int i = 0; i < 20; i++)
                Application.DoEvents();
        }

        public ToolStripItem Menu(string aText) { return Item(Main.DMenuIcon.dMenu, aText); }

        /// <summary>Selects the Series tab as a click does.</summary>
        public XRGLibraryTab Series()
        {
            ((TabControl)Main.DTabs.LibTab.Parent.Parent).SelectedIndex = 1;
            Pump();
            return Main.DTabs.LibTab;
        }

        /// <summary>The captions of the gallery's pictures.</summary>
        public static string[] Gallery(XRBaseTab aTab)
        {
            return ((XRJpgScene)aTab.Scene).FlowPanel.Controls.Cast<Control>()
                .Select(p => Find<TextBox>(p).Text).ToArray();
        }

        public static T Find<T>(Control aRoot, Func<T, bool> aTest = null) where T : Control
        {
            return All<T>(aRoot).First(c => aTest == null || aTest(c));
        }

        public static IEnumerable<T> All<T>(Control aRoot) where T : Control
        {
            foreach (Control c in aRoot.Controls)
            {
                if (c is T)
                    yield return (T)c;
                foreach (T k in All<T>(c))
                    yield return k;
            }
        }

        public static object Field(object aObject, string aName)
        {
            for (Type t = aObject.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(aName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null)
                    return f.GetValue(aObject);
            }
            throw new MissingFieldException(aName);
        }

        public static void Click(ToolStripItem aItem)
        {
            aItem.PerformClick();
            Pump();
        }

        /// <summary>The toolbar button or menu item of aOwner's strips with this text or tool tip.</summary>
        public static ToolStripItem Item(Control aOwner, string aText)
        {
            foreach (ToolStrip strip in new[] { aOwner as ToolStrip }.Where(s => s != null).Concat(All<ToolStrip>(aOwner)))
                foreach (ToolStripItem item in Items(strip.Items))
                    if (item.Text == aText || item.ToolTipText == aText)
                        return item;
            throw new ArgumentException(aText);
        }

        static IEnumerable<ToolStripItem> Items(ToolStripItemCollection aItems)
        {
            foreach (ToolStripItem item in aItems)
            {
                yield return item;
                if (item is ToolStripMenuItem)
                    foreach (ToolStripItem sub in Items(((ToolStripMenuItem)item).DropDownItems))
                        yield return sub;
            }
        }

        /// <summary>The node with this text, its ancestors expanded on the way down.</summary>
        public static XRGTreeNode Node(TreeView aTree, params string[] aPath)
        {
            TreeNodeCollection nodes = aTree.Nodes;
            XRGTreeNode node = null;
            foreach (string name in aPath)
            {
                node = nodes.Cast<TreeNode>().OfType<XRGTreeNode>().FirstOrDefault(n => n.Text == name);
                if (node == null)
                    return null;
                node.Expand();
                Pump();
                nodes = node.Nodes;
            }
            return node;
        }

        public static string[] Texts(TreeNodeCollection aNodes)
        {
            return aNodes.Cast<TreeNode>().Select(n => n.Text).Where(t => t != "").ToArray();
        }

        /// <summary>
        /// Runs aAction and answers the modal window on top each time another one comes on top, in
        /// turn: a string clicks the button with that text (a file dialog takes a path, then Open
        /// or Save), an Action&lt;Form&gt; works the window itself. A window with no answer left
        /// is closed. Returns the texts of the message boxes (the titles of other windows).
        /// </summary>
        public static List<string> Answer(Action aAction, params object[] aAnswers)
        {
            List<string> seen = new List<string>();
            Form last = null;
            Queue<object> answers = new Queue<object>(aAnswers);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form top = new ArrayList(Application.OpenForms).Cast<Form>()
                    .LastOrDefault(f => f.Modal && f.Visible);
                if (top == null || top == last)
                    return;
                last = top;
                bool isMessage = top.GetType().Name == "MessageBoxForm";
                seen.Add(isMessage ? (string)Field(top, "msgbox_text") : top.Text);
                object answer = answers.Count > 0 ? answers.Dequeue() : null;
                if (answer is Action<Form>)
                    ((Action<Form>)answer)(top);
                else if (answer is string && ((string)answer).StartsWith("/"))
                {
                    All<ComboBox>(top).First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = (string)answer;
                    Find<Button>(top, b => b.Text == "Open" || b.Text == "Save").PerformClick();
                }
                else if (answer is string)
                    Find<Button>(top, b => b.Text.Replace("&", "") == (string)answer).PerformClick();
                else
                    top.Close();
            };
            timer.Start();
            try
            {
                aAction();
                Pump();
            }
            finally
            {
                timer.Stop();
            }
            return seen;
        }

        /// <summary>Runs aAction on a thread of its own, with its own message queue.</summary>
        public static void OnOwnThread(Action aAction)
        {
            Exception error = null;
            Thread thread = new Thread(() => { try { aAction(); } catch (Exception e) { error = e; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(120)), "still running");
            // Mono posts the quit that Application.Exit asks for to the queue of the first thread
            // that drew a window, where the next modal loop would take it and end at once
            Pump();
            if (error != null)
                throw new Exception("on its own thread", error);
        }

        public void Dispose()
        {
            foreach (Form f in new ArrayList(Application.OpenForms))
                f.Dispose();
            Pump();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ParticleTrackingGUI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ParticleTrackingGUI.Tests
{
    /// <summary>Drives the main window as a user would: its controls, handlers and state.</summary>
    internal sealed class Ui : IDisposable
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        public readonly Form1 Form;
        public readonly string Dir;
        public readonly List<string> Messages = new List<string>();

        public Ui()
        {
            Dir = Path.Combine(Path.GetTempPath(), "pt_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            Form = new Form1();
            foreach (FieldInfo f in typeof(Form1).GetFields(All).Where(x => typeof(FileDialog).IsAssignableFrom(x.FieldType)))
                ((FileDialog)f.GetValue(Form)).InitialDirectory = Dir;
            Set(Form, "m_sDirectoryName", Dir);
            Form.Show();
            Pump(() => false, 200);
        }

        public T Get<T>(string sName) { return Get<T>(Form, sName); }

        public static T Get<T>(object o, string sName)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(sName, All);
                if (f != null) return (T)f.GetValue(o);
                PropertyInfo p = t.GetProperty(sName, All);
                if (p != null) return (T)p.GetValue(o);
            }
            throw new MissingMemberException(o.GetType().Name, sName);
        }

        public static void Set(object o, string sName, object xValue) { o.GetType().GetField(sName, All).SetValue(o, xValue); }

        public object Call(string sName, params object[] aArgs) { return Call(Form, sName, aArgs); }

        public static object Call(object o, string sName, params object[] aArgs)
        {
            MethodInfo m = o.GetType().GetMethods(All).First(x => x.Name == sName && x.GetParameters().Length == aArgs.Length);
            try { return m.Invoke(o, aArgs); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        public bool InState(string sName)
        {
            object x = Get<object>("m_eGuiState");
            return (int)x == (int)Enum.Parse(x.GetType(), sName);
        }

        /// <summary>Clicks a toolbar button or menu item by its field name; a message box that opens is answered.</summary>
        public void Click(string sName, DialogResult eAnswer = DialogResult.OK)
        {
            object x = Get<object>(sName);
            Answering(eAnswer, () =>
            {
                if (x is ToolStripItem) ((ToolStripItem)x).PerformClick();
                else ((Button)x).PerformClick();
            });
        }

        /// <summary>Runs an action; each form of the given type that opens meanwhile is handed to onForm once.</summary>
        public void With(string sFormType, Action<Form> onForm, Action a)
        {
            HashSet<Form> xSeen = new HashSet<Form>();
            Timer t = new Timer { Interval = 1 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f.GetType().Name == sFormType && f.Visible && xSeen.Add(f)) onForm(f);
            };
            t.Start();
            try { a(); }
            finally { t.Stop(); t.Dispose(); }
        }

        /// <summary>Runs an action, answering the file dialog that opens meanwhile (in the test folder) with the given file.</summary>
        public void Choose(string sFile, Action a)
        {
            With("DialogForm", f =>
            {
                FileDialog d = Get<FileDialog>(f, "owner");
                Pump(() => false, 300);
                Get<ComboBox>(d, "fileNameComboBox").Text = Path.GetFileName(sFile);
                Get<Button>(d, "openSaveButton").PerformClick();
            }, a);
        }

        public static void Press(Form f, string sButton) { Get<Button>(f, sButton).PerformClick(); }

        /// <summary>The value of one of the window's native pointer fields (mono's reflection does not box them).</summary>
        public IntPtr Native(string sName)
        {
            FieldInfo f = typeof(Form1).GetField(sName, All);
            System.Reflection.Emit.DynamicMethod m = new System.Reflection.Emit.DynamicMethod(sName, typeof(IntPtr), new[] { typeof(Form1) }, typeof(Form1), true);
            System.Reflection.Emit.ILGenerator il = m.GetILGenerator();
            il.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
            il.Emit(System.Reflection.Emit.OpCodes.Ldfld, f);
            il.Emit(System.Reflection.Emit.OpCodes.Conv_I);
            il.Emit(System.Reflection.Emit.OpCodes.Ret);
            return (IntPtr)m.Invoke(null, new object[] { Form });
        }

        public unsafe uint Counter(string sName) { return *(uint*)Native(sName); }

        public unsafe RxFlow.Algo.CRxParticleTrackingData* Data
        {
            get { return &((CRxParticleTrackingIO*)Native("m_pxDataIO"))->m_xPtData; }
        }

        public Jalrono.Net.GUI.RxPropertySlider Slider(string sName) { return Get<Jalrono.Net.GUI.RxPropertySlider>(sName); }

        /// <summary>Types a value into a slider's number box and leaves the box.</summary>
        public void Type(string sSlider, string sText)
        {
            NumericUpDown xBox = Get<NumericUpDown>(Slider(sSlider), "m_xNumber");
            xBox.Controls.OfType<TextBox>().Single().Text = sText;
            Call(xBox, "OnLostFocus", EventArgs.Empty);
        }

        public string Text(string sName) { object x = Get<object>(sName); return (string)x.GetType().GetProperty("Text").GetValue(x); }

        /// <summary>Runs an action, answering each message box that opens meanwhile and recording its text.</summary>
        public void Answering(DialogResult eAnswer, Action a)
        {
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.GetType().Name != "MessageBoxForm") continue;
                    Messages.Add(Get<string>(f, "msgbox_text"));
                    f.DialogResult = eAnswer;
                    f.Close();
                }
            };
            t.Start();
            try { a(); }
            finally { t.Stop(); t.Dispose(); }
        }

        public static void Pump(Func<bool> bDone, int iMilliseconds = 20000)
        {
            DateTime xEnd = DateTime.Now.AddMilliseconds(iMilliseconds);
            while (!bDone() && DateTime.Now < xEnd)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        /// <summary>Waits until no image is in work and the UI has taken the last result.</summary>
        public void Settle()
        {
            Pump(() => !new[] { "eCOMPUTING_CONTINUOUS", "eCOMPUTING_CANCEL", "eCOMPUTING_PAUSE", "eCOMPUTING_SINGLE_IMAGE" }.Any(InState) || ToolEnabled("TSResetButton"));
            Pump(() => false, 100);
        }

        public bool ToolEnabled(string sName) { return Get<ToolStripItem>(sName).Enabled; }

        public void Drop(string sFileName)
        {
            DataObject x = new DataObject(DataFormats.FileDrop, new[] { sFileName });
            Answering(DialogResult.OK, () => Call("OnDragDrop", Form, new DragEventArgs(x, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy)));
        }

        /// <summary>
        /// Writes a sequence of width x height pixels, 1 mm a pixel: per image, a plus-shaped spot at
        /// each given centre (centre at its peak, arms at 3/4 of it) on background 10; depth 1 mm,
        /// and 2 mm, 3 mm, ... at the first, second, ... spot of an image.
        /// </summary>
        public string Sequence(string sName, int iWidth, int iHeight, params (int x, int y, int peak)[][] aImages)
        {
            StringBuilder w = new StringBuilder($"RAYS {iWidth} {iHeight} 1\n");
            foreach ((int x, int y, int peak)[] aSpots in aImages)
            {
                int[,] b = new int[iHeight, iWidth], d = new int[iHeight, iWidth];
                for (int r = 0; r < iHeight; r++) for (int c = 0; c < iWidth; c++) { b[r, c] = 10; d[r, c] = 1; }
                for (int i = 0; i < aSpots.Length; i++)
                {
                    (int x, int y, int peak) s = aSpots[i];
                    foreach ((int dx, int dy) in new[] { (0, 0), (1, 0), (-1, 0), (0, 1), (0, -1) })
                    {
                        b[s.y + dy, s.x + dx] = dx == 0 && dy == 0 ? s.peak : s.peak * 3 / 4;
                        d[s.y + dy, s.x + dx] = 2 + i;
                    }
                }
                w.Append("IMAGE\n");
                for (int r = 0; r < iHeight; r++) w.Append(string.Join(" ", Enumerable.Range(0, iWidth).Select(c => b[r, c]))).Append('\n');
                for (int r = 0; r < iHeight; r++) w.Append(string.Join(" ", Enumerable.Range(0, iWidth).Select(c => d[r, c]))).Append('\n');
            }
            string sFile = Path.Combine(Dir, sName);
            File.WriteAllText(sFile, w.ToString());
            return sFile;
        }

        /// <summary>Five images of 20 x 12 pixels with two spots moving right by one pixel an image.</summary>
        public string MovingSpots()
        {
            return Sequence("spots.rays", 20, 12, Enumerable.Range(0, 5).Select(i => new[] { (3 + i, 3, 200), (3 + i, 8, 200) }).ToArray());
        }

        /// <summary>Opens the sequence, configures Stop image and filters for it, and initializes.</summary>
        public void Initialize(string sSequence, int iStop = 5)
        {
            Drop(sSequence);
            Get<CRxParticleTrackingConfiguration>("m_xConfigTable").StopImage = iStop;
            Get<Jalrono.Net.GUI.RxPropertySlider>("SliderMinBaselineAngle").Value = 0;
            Click("TSInitButton");
        }

        /// <summary>A window that has run the moving spots from image 1 to iStop.</summary>
        public static Ui Estimated(int iStop = 5)
        {
            Ui ui = new Ui();
            ui.Initialize(ui.MovingSpots(), iStop);
            ui.Click("TSStartButton");
            ui.Settle();
            return ui;
        }

        public void Dispose()
        {
            Set(Form, "m_bUnsavedTrackData", false);
            Set(Form, "m_bUnsavedVelocityData", false);
            Set(Form, "m_bUnsavedGridData", false);
            Settle();
            Form.Close();
            Form.Dispose();
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}

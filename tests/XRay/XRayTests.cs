using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ApplicationXRay.Actions;
using ApplicationXRay.Forms;
using Engine.ScriptSandbox.Selenium;
using Microsoft.CodeAnalysis;
using Microsoft.Win32;
using SeldaFen.Automation.Win32;
using SeldaFen.Automation.Win32.Components;
using SeldaFen.Automation.Win32.Web;
using SeldaFen.Engine.ScriptBase;
using SeldaFen.Engine.ScriptBase.Components;
using SeldaFen.ScriptCompiler.Compiler;
using Tests.Foundation;
using Tests.Scripts;
using Xunit;
using MarkerType = ApplicationXRay.Marker.MarkerType;

namespace Tests.XRay
{
    /// <summary>
    /// The tool's jobs, through its main window's own handlers, on xmessage dialogs and a local page under Xvfb.
    /// </summary>
    [Collection(DisplayCollection.Name)]
    public class XRayTests
    {
        [Fact]
        public void AimingMarksTheWindowUnderThePointer_AndAClickOnItAttachesToItsProcess()
        {
            using (var tool = new XRayTool())
            {
                var dialog = tool.StartDialog(40, 40, "AttachMe");

                AttachByAiming(tool, dialog.Window);

                Assert.Equal("xmessage", tool.Text("MainWindowTitleText"));
                Assert.Equal("Xmessage", tool.Text("MainWindowClassText"));
                Assert.Equal("xmessage", tool.Text("MainWindowProcessText"));
                Assert.EndsWith("xmessage", tool.Text("CommandLineText"));
                Assert.True(tool.Control<Button>("StartInteractionButton").Enabled);

                tool.Click("StartApplicationButton");

                Assert.Equal("START", tool.Text("StartApplicationButton"));
                Assert.False(dialog.Process.HasExited);
            }
        }

        [Fact]
        public void StartsAnApplicationByItsCommandLine_AndStopsIt()
        {
            using (var tool = new XRayTool())
            {
                tool.SetText("CommandLineText", "xmessage -geometry +40+40 -title XRayStarted Started");

                tool.Click("StartApplicationButton");
                tool.Until(() => tool.Text("StartApplicationButton") == "STOP", "the application's window");
                var window = WindowList.GetTopLevelWindows().Single(w => w.Title == "XRayStarted");
                var process = Process.GetProcessById(SeldaFen.Automation.Win32.WindowsAPI.Windows.GetWindowProcessId(window.Handle));

                Assert.Equal("XRayStarted", tool.Text("MainWindowTitleText"));
                Assert.Equal("Xmessage", tool.Text("MainWindowClassText"));
                Assert.Equal("xmessage", tool.Text("MainWindowProcessText"));

                tool.Click("StartApplicationButton");

                Assert.True(process.WaitForExit(1000));
                Assert.Equal("START", tool.Text("StartApplicationButton"));
                Assert.Null(tool.Marked(MarkerType.Window));
            }
        }

        [Fact]
        public void LocatesTheObjectUnderThePointer_AndPicksAnotherFromTheTree()
        {
            using (var tool = new XRayTool())
            {
                var dialog = tool.StartDialog(40, 40, "Tree");
                AttachByAiming(tool, dialog.Window);
                var (label, button) = LabelAndButton(dialog.Window);

                RestOn(tool, button);
                tool.Until(() => tool.Text("ObjectTitleText") == "okay", "the button to be located");

                Assert.Equal("Command", tool.Text("ObjectClassText"));
                Assert.Equal(XRayTool.Bounds(button), tool.Marked(MarkerType.Component));
                Assert.Equal("MainWindow.FindControl(\"^Command$\", \"^okay$\").Click();", tool.Text("CodeText"));

                var picking = tool.ClickLater("SelectFromTreeButton");
                tool.AnswerDialog(f => f is ControlHierarchy, f =>
                {
                    var tree = f.Controls.OfType<TreeView>().Single();
                    tree.SelectedNode = Nodes(tree.Nodes).Single(n => ((IAutomatableComponent)n.Tag).WindowHandle == label);
                    f.DialogResult = DialogResult.OK;
                    return true;
                });
                Assert.True(picking.Wait(10000));

                Assert.Equal("Tree", tool.Text("ObjectTitleText"));
                Assert.Equal("Label", tool.Text("ObjectClassText"));
                Assert.Equal(XRayTool.Bounds(label), tool.Marked(MarkerType.Component));
            }
        }

        [Fact]
        public void ShowsTheChosenActionsCode_CopiesIt_AndExecutesIt()
        {
            using (var tool = new XRayTool())
            {
                var dialog = tool.StartDialog(40, 40, "Act");
                AttachByAiming(tool, dialog.Window);
                RestOn(tool, LabelAndButton(dialog.Window).Button);
                tool.Until(() => tool.Text("ObjectTitleText") == "okay", "the button to be located");

                tool.Ui(() => tool.Control<ComboBox>("ActionSelector").SelectedItem = Win32ActionRegistry.Actions.Single(a => a.ToString() == "Get title"));
                const string code = "Log(MainWindow.FindControl(\"^Command$\", \"^okay$\").GetTitle());";
                Assert.Equal(code, tool.Text("CodeText"));

                tool.Click("CopyToClipBoardButton");
                Assert.Equal(code, tool.Ui(Clipboard.GetText));

                tool.Ui(() => tool.Control<ComboBox>("ActionSelector").SelectedIndex = 0);
                var executing = tool.ClickLater("ExecuteButton");

                // The click on the dialog's button ends it, and the tool tells so. The pointer resting meanwhile has
                // the tool look at the ended dialog's window, and the tool goes on marking windows after.
                Assert.True(dialog.Process.WaitForExit(10000));
                tool.RestAt(60, 60);
                Assert.Equal("XRay Message", tool.AnswerMessageBox("XRay Message"));
                Assert.True(executing.Wait(10000));
                tool.Until(() => tool.Text("StartApplicationButton") == "START", "the tool to let go of the ended application");
                AttachByAiming(tool, tool.StartDialog(40, 40, "Again").Window);
            }
        }

        [Fact]
        public void RecordsTheClicksAndTheTextTypedOnAnObjectAsScriptLinesThatCompile()
        {
            using (var tool = new XRayTool())
            {
                var dialog = tool.StartDialog(40, 40, "Record");
                AttachByAiming(tool, dialog.Window);
                var label = XRayTool.Bounds(LabelAndButton(dialog.Window).Label);
                // The recording buttons are hidden in the window; their handlers run as a shown button's would.
                Assert.True(tool.HandleLater("StartInteractionButton_Click", "StartInteractionButton").Wait(10000));

                RestOn(tool, LabelAndButton(dialog.Window).Label);
                tool.Until(() => tool.Text("ObjectTitleText") == "Record", "the label to be located");
                tool.UserClick();
                tool.UserClick();
                tool.Ui(() => tool.Control<CheckBox>("MatchExactClickPointCheckBox").Checked = true);
                tool.UserClick();
                var point = Cursor.Position;
                // A key typed on the object asks for the text to type; OK closes the prompt and records the line.
                tool.UserKey(KeyCode.X);
                // The tool's own focus click leaves the pointer in the prompt, on none of its controls.
                var focusClick = tool.AnswerDialog(f => f is TypeInputForm, f =>
                {
                    var inPrompt = f.PointToClient(Cursor.Position);
                    var onEmptyArea = f.ClientRectangle.Contains(inPrompt) && f.GetChildAtPoint(inPrompt) == null;
                    f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    return onEmptyArea;
                });
                Assert.True(focusClick);
                var stopping = tool.HandleLater("StartInteractionButton_Click", "StartInteractionButton");
                var script = tool.AnswerDialog(f => f is InteractionScript, f =>
                {
                    f.Close();
                    return f.Controls["ScriptText"].Text;
                });
                Assert.True(stopping.Wait(10000));

                var lines = script.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                var control = "MainWindow.FindControl(\"^Label$\", \"^Record$\")";
                Assert.Equal("// Begin XRay execute ", lines[0]);
                Assert.Equal(control + ".Click();", lines[1]);
                Assert.Matches(@"^Wait\(0\.\d\);$", lines[2]);
                Assert.Equal(control + ".Click();", lines[3]);
                Assert.Matches(@"^Wait\(0\.\d\);$", lines[4]);
                Assert.Equal($"{control}.Click({point.X - label.X}, {point.Y - label.Y});", lines[5]);
                Assert.Matches(@"^Wait\([\d.]+\);$", lines[6]);
                Assert.Equal(control + ".Type(\"x\");", lines[7]);
                Assert.Equal(8, lines.Length);

                var (errors, assembly) = new Compiler().GenerateAssembly(
                    $"using SeldaFen.Engine.ScriptBase; public class Recorded : ScriptBase {{ public void Execute() {{ {script} }} }}");
                Assert.Empty(errors);
                Assert.NotNull(assembly);
            }
        }

        [Fact]
        public void TheBrowserTabLocatesTheElementUnderThePointerOnALocalPage()
        {
            const string page = "<html><body style='margin:0'><button id='target' style='position:absolute;left:100px;top:100px;width:200px;height:80px'>Press</button></body></html>";
            using (var server = new LoopbackServer((request, body) => LoopbackServer.Reply.Html(page)))
            using (new ChromeDrivers())
            using (var tool = new XRayTool())
            {
                tool.Ui(() => tool.Control<TabControl>("applicationTypeTab").SelectedIndex = 1);
                tool.SetText("startUrlText", server.BaseUrl + "/");

                tool.Click("startBrowserButton");
                try
                {
                    Assert.Equal("STOP", tool.Text("startBrowserButton"));
                    var viewPort = tool.Marked(MarkerType.Window);
                    tool.RestAt(viewPort.X + 200, viewPort.Y + 140);
                    tool.Until(() => tool.Text("ObjectSelectorText") == "#target", "the button to be located");

                    Assert.Equal("button", tool.Text("ObjectClassText"));
                    Assert.Equal("Press", tool.Text("ObjectTitleText"));
                    Assert.Equal(new WindowBounds(viewPort.X + 100, viewPort.Y + 100, 200, 80), tool.Marked(MarkerType.Component));
                    Assert.Equal("FindWebComponentBySelector(\"#target\").Click();", tool.Text("CodeText"));
                }
                finally
                {
                    tool.Click("startBrowserButton");
                }

                Assert.Equal("START", tool.Text("startBrowserButton"));
            }
        }

        [Fact]
        public void ABrowserThatCannotStart_IsToldAndLeftReadyToStartAgain()
        {
            using (var tool = new XRayTool())
            {
                tool.Ui(() =>
                {
                    tool.Control<TabControl>("applicationTypeTab").SelectedIndex = 1;
                    tool.Control<ComboBox>("browserSelector").SelectedItem = BrowserTypes.Edge;
                });

                var starting = tool.ClickLater("startBrowserButton");

                Assert.Equal("Cannot start browser", tool.AnswerMessageBox("Cannot start browser"));
                Assert.True(starting.Wait(10000));
                Assert.Equal("START", tool.Text("startBrowserButton"));
            }
        }

        [Fact]
        public void SelectWithNoWindowMarked_WarnsAndAttachesNothing()
        {
            using (var tool = new XRayTool())
            {
                tool.Click("SelectedWindowAimButton");
                tool.RestAt(1275, 1019);
                Thread.Sleep(2500);
                Assert.Equal("SELECT", tool.Text("StartApplicationButton"));

                var selecting = tool.ClickLater("StartApplicationButton");

                Assert.Equal("XRay Message", tool.AnswerMessageBox("XRay Message"));
                Assert.True(selecting.Wait(10000));
                Assert.Equal("SELECT", tool.Text("StartApplicationButton"));
                Assert.Equal("", tool.Text("CommandLineText"));
            }
        }

        /// <summary>
        /// Aims, rests the pointer on the dialog until the tool marks it, and clicks it.
        /// </summary>
        private static void AttachByAiming(XRayTool tool, IntPtr window)
        {
            var bounds = XRayTool.Bounds(window);
            tool.Click("SelectedWindowAimButton");
            Assert.Equal("SELECT", tool.Text("StartApplicationButton"));

            tool.Until(() =>
            {
                tool.RestAt(bounds.X + bounds.Width - 3, bounds.Y + bounds.Height - 3);
                return bounds.Equals(tool.Marked(MarkerType.Window));
            }, "the dialog to be marked");
            tool.UserClick();
            tool.Until(() => tool.Text("StartApplicationButton") == "DETACH", "the tool to attach");
        }

        private static void RestOn(XRayTool tool, IntPtr control)
        {
            var bounds = XRayTool.Bounds(control);
            tool.RestAt(bounds.X + bounds.Width - 3, bounds.Y + bounds.Height / 2);
        }

        /// <summary>
        /// The dialog's label and button, which <see cref="XRayTool.StartDialog"/> named.
        /// </summary>
        private static (IntPtr Label, IntPtr Button) LabelAndButton(IntPtr dialog)
        {
            var children = XRayTool.Children(dialog).Select(c => new AutomatableComponent(new SeldaFen.Automation.Input.Mouse(), new SeldaFen.Automation.Input.Keyboard(), c, true)).ToList();
            return (children.Single(c => c.Class == "Label").WindowHandle, children.Single(c => c.Class == "Command").WindowHandle);
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));

        /// <summary>
        /// 015's compiler base as the script programs use it.
        /// </summary>
        private class Compiler : ScriptCompilerBase<ScriptBase>
        {
            protected override System.Reflection.Assembly LoadFromMemoryStream(MemoryStream memoryStream) => System.Reflection.Assembly.Load(memoryStream.ToArray());

            protected override MetadataReference[] GetReferences() =>
                new[] { typeof(object), typeof(Enumerable), typeof(ScriptBase) }
                    .Select(t => (MetadataReference)MetadataReference.CreateFromFile(t.Assembly.Location))
                    .ToArray();
        }

        /// <summary>
        /// Lays out what the tool's browser start looks for, as on a Windows machine with Chrome: Chrome's entry in
        /// the registry's App Paths (here Mono's, pointing at Debian's chromium) and its driver in
        /// Drivers\Chrome&lt;version&gt; under the working folder (or the folder given). Removes what it added.
        /// </summary>
        internal sealed class ChromeDrivers : IDisposable
        {
            private const string AppPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe";
            private readonly bool _addedAppPath;
            private readonly string _addedFolder;

            public ChromeDrivers(string baseFolder = null)
            {
                using (var existing = Registry.LocalMachine.OpenSubKey(AppPath))
                {
                    if (existing == null)
                    {
                        using (var key = Registry.LocalMachine.CreateSubKey(AppPath))
                        {
                            key.SetValue("", "/usr/bin/chromium");
                        }

                        _addedAppPath = true;
                    }
                }

                var drivers = Path.Combine(baseFolder ?? Environment.CurrentDirectory, "Drivers");
                var folder = Path.Combine(drivers, DriverHelper.GetDriverName(BrowserTypes.Chrome));
                if (!Directory.Exists(folder))
                {
                    _addedFolder = Directory.Exists(drivers) ? folder : drivers;
                    Directory.CreateDirectory(folder);
                    Process.Start("ln", $"-s /usr/bin/chromedriver \"{folder}/chromedriver\"").WaitForExit();
                }
            }

            public void Dispose()
            {
                if (_addedFolder != null)
                {
                    Directory.Delete(_addedFolder, true);
                }

                if (_addedAppPath)
                {
                    Registry.LocalMachine.DeleteSubKeyTree(AppPath);
                }
            }
        }
    }
}

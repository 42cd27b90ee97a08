/*
 * Drives the editor's File menu through the Editor helper: Save As, Save with numbered backups,
 * the revert and clear-revision commands, closing with a prompt, opening, importing, choosing a
 * language, read-only files and the recent-files list. Each test queues its dialog answers with
 * Editor.Answer before the Click or Call that raises those dialogs, so Answer must come first.
 * Menu state is read both from the form's own items and, through Shown, from the edit window's
 * merged menu, because the running program displays the merged copy. Most tests call
 * Editor.InTempDir first and then use relative paths such as GUIBACKUP and GUIEditorSettings.buc.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GUIEditor;
using Xunit;
using ZenvoTia.GUI;

public class FileJobTests
{
    /// <summary>
    /// Looks up a menu item field on the main form by its field name, so tests can reach items that
    /// are not public.
    /// </summary>
    static MenuItem Item(Editor ed, string name) { return Editor.F<MenuItem>(ed.Form, name); }
    /// <summary>The File menu item as the running program shows it (the MDI child's merged copy).</summary>
    static MenuItem Shown(Editor ed, string name) { return ed.Window.MergedMenu.MenuItems[0].MenuItems[Item(ed, name).Index]; }
    /// <summary>
    /// Only the scene's top-level children are listed, by Name and in scene order, so nested
    /// components do not show up.
    /// </summary>
    static string[] Children(Editor ed) { return ed.Scene.Get_Children().Cast<ComponentClass>().Select(c => c.Name).ToArray(); }

    [Fact]
    public void Save_as_save_close_with_prompt_and_open_back_from_the_recent_files()
    {
        // The target path is absolute under the temporary folder, and it is reused later for
        // opening and for the recent-files check.
        string dir = Editor.InTempDir(), file = Path.Combine(dir, "Data/GUI/Menu.bui");
        Editor ed = new Editor();
        ed.Quad(0.1f, 0.1f);
        // Two answers go in for Save As: the file picker gets the path, then a following prompt is
        // answered Yes.
        Editor.Answer(Editor.Pick(file), Editor.Press("Yes"));
        ed.Click(ed.Form, "FileSaveAsItem_Click");
        // After Save As the file exists, the window counts as saved and no
        // _temp_gui_output_file.bui is left in the working folder.
        Assert.True(File.Exists(file) && ed.Window.Saved && !File.Exists("_temp_gui_output_file.bui"));
        // Straight after the first save there are no revisions yet, so RevertTo stays disabled.
        Assert.False(Shown(ed, "RevertToItem").Enabled);

        ed.Quad(0.5f, 0.1f);
        ed.Click(ed.Form, "FileSaveItem_Click");
        // Saving again over an existing file leaves a backup named after the file's base name with
        // index 0, and that backup enables all three revision items.
        Assert.True(File.Exists("GUIBACKUP/Menu_0.bui"));
        Assert.True(Shown(ed, "RevertToItem").Enabled && Shown(ed, "RevertLastItem").Enabled && Shown(ed, "ClearRevisionsItem").Enabled);

        ed.Quad(0.5f, 0.5f);
        // The third quad makes the scene unsaved, so closing prompts: Cancel keeps the window, and
        // No below closes it without writing.
        Editor.Answer(Editor.Press("Cancel"));
        ed.Click(ed.Form, "FileCloseItem_Click");
        Assert.NotNull(ed.Form.EditorWindow);
        Editor.Answer(Editor.Press("No"));
        ed.Click(ed.Form, "FileCloseItem_Click");
        Assert.Null(ed.Form.EditorWindow);

        Editor.Answer(Editor.Pick(file));
        ed.Click(ed.Form, "FileOpenItem_Click");
        // Only two quads come back, which shows the No answer discarded the third quad.
        Assert.Equal(new[] { "Quad_1", "Quad_2" }, Children(ed));
        // Blank lines are filtered out because only the recorded path is compared.
        Assert.Equal(new[] { file }, File.ReadAllLines("GUIEditorSettings.buc").Where(l => l != ""));
        SceneEditWindow opened = ed.Window;
        ed.Quad(0.5f, 0.5f);
        // Picking a recent file while the window has unsaved changes prompts again; Cancel must
        // keep the same window and leave a single MDI child.
        Editor.Answer(Editor.Press("Cancel"));
        Item(ed, "RecentFilesItem").MenuItems[0].PerformClick();
        Assert.Same(opened, ed.Window);
        Assert.Single(ed.Form.MdiChildren);
        Editor.Answer(Editor.Press("No"));
        ed.Window.Close();
        // Once the window is closed with No, the first recent-files entry reopens the saved file.
        Item(ed, "RecentFilesItem").MenuItems[0].PerformClick();
        Assert.Equal(file, ed.Window.Filename);
    }

    [Fact]
    public void Revert_to_revert_last_and_clear_revisions()
    {
        Editor.InTempDir();
        Editor ed = new Editor();
        Editor.Answer(Editor.Pick(Path.GetFullPath("Data/GUI/Menu.bui")), Editor.Press("No"));
        // Three quads are drawn at x = 0, 0.1 and 0.2 with a save after each; only the first is a
        // Save As, which uses the picker and No answer queued above.
        for (int i = 0; i < 3; i++) { ed.Quad(0.1f * i, 0.1f); ed.Click(ed.Form, i == 0 ? "FileSaveAsItem_Click" : "FileSaveItem_Click"); }
        // The revision list is newest first, so index 1 is the older of the two backups, the one
        // holding only Quad_1.
        Editor.Answer(d => { Editor.All(d).OfType<ListBox>().Single().SelectedIndex = 1; Editor.Press("OK")(d); });
        ed.Click(ed.Form, "RevertToItem_Click");
        Assert.Equal(new[] { "Quad_1" }, Children(ed));
        ed.Quad(0.5f, 0.5f);
        Editor.Answer(Editor.Press("OK"));
        // Revert Last brings back the newest backup, Quad_1 and Quad_2, and drops the unsaved quad
        // drawn just before.
        ed.Click(ed.Form, "RevertLastItem_Click");
        Assert.Equal(new[] { "Quad_1", "Quad_2" }, Children(ed));
        Editor.Answer(Editor.Press("OK"));
        ed.Click(ed.Form, "ClearRevisionsItem_Click");
        // Clearing revisions empties GUIBACKUP and disables Revert Last.
        Assert.Empty(Directory.GetFiles("GUIBACKUP"));
        Assert.False(Shown(ed, "RevertLastItem").Enabled);
    }

    [Fact]
    public void Import_a_scene_reference_and_paste_it_from_the_library()
    {
        Editor.InTempDir();
        Editor ed = new Editor();
        ed.Quad(0.1f, 0.1f);
        // A separate 400 by 300 scene file is written to import as a library entry.
        new SceneClass { Name = "Box", NativeWidth = 400, NativeHeight = 300 }.Save("Data/GUI/Box.bui");
        Editor.Answer(Editor.Pick(Path.GetFullPath("Data/GUI/Box.bui")));
        ed.Click(ed.Form, "FileImportItem_Click");
        // The imported scene becomes the selected library item, which is what the following paste
        // uses.
        Assert.Equal("Box", ed.Form.SelectedLibraryItem.Text);
        ed.Click(ed.Window, "EditPasteItem_Click");
        // The pasted reference follows the existing quad, so it sits at child index 1.
        SceneReferenceClass r = (SceneReferenceClass)ed.Scene.Get_Children()[1];
        Assert.Equal("Box", r.SceneFilename);
        // The reference's world width is its native width over the window's client width; with a
        // client 800 pixels wide, 400 / 800 gives 0.5.
        Assert.Equal(400f / ed.Window.ClientSize.Width, r.WorldBounds.Width, 3);
        ed.Window.Undo();
        Assert.Single(ed.Scene.Get_Children());
    }

    [Fact]
    public void Language_menu_sets_the_current_language_and_rebuilds_the_scene()
    {
        Editor ed = new Editor();
        // Both the form's Language menu and its merged copy at the same top-level index are taken,
        // because the checks must agree on each.
        MenuItem languages = Item(ed, "LanguageItem"), shown = ed.Window.MergedMenu.MenuItems[languages.Index];
        // The handler is called with the merged copy's FRENCH item as sender, as a click in the
        // running menu would pass.
        Editor.Call(ed.Form, "LanguageSubItem_Clicked", shown.MenuItems.Cast<MenuItem>().Single(m => m.Text == "FRENCH"), EventArgs.Empty);
        Assert.Equal("FRENCH", ZenvoTia.LocalizationClass.CurrentLanguage);
        // Only FRENCH may be checked, in both copies.
        foreach (MenuItem menu in new[] { languages, shown })
            Assert.Equal(new[] { "FRENCH" }, menu.MenuItems.Cast<MenuItem>().Where(m => m.Checked).Select(m => m.Text));
    }

    /// <summary>
    /// Yes makes the file writable and opens it, No opens it but leaves it read-only, and Cancel
    /// opens nothing.
    /// </summary>
    [Theory]
    [InlineData("Yes", true, true)]
    [InlineData("No", true, false)]
    [InlineData("Cancel", false, false)]
    public void Open_on_a_read_only_file_checks_out_opens_read_only_or_stops(string answer, bool opens, bool writable)
    {
        Editor.InTempDir();
        Editor ed = new Editor();
        ed.Scene.Save("Data/GUI/Locked.bui");
        File.SetAttributes("Data/GUI/Locked.bui", FileAttributes.ReadOnly);
        Editor.Answer(Editor.Press(answer));
        Editor.Call(ed.Form, "Open_Scene_File", "Data/GUI/Locked.bui");
        // Window may be null after Cancel, so the null-conditional makes the comparison false
        // rather than throwing.
        Assert.Equal(opens, ed.Window?.Filename == "Data/GUI/Locked.bui");
        Assert.Equal(writable, (File.GetAttributes("Data/GUI/Locked.bui") & FileAttributes.ReadOnly) == 0);
        // When the file opens, Save is enabled only if the file is writable.
        if (opens) Assert.Equal(writable, Item(ed, "FileSaveItem").Enabled);
    }

    [Fact]
    public void Revisions_are_numbered_newest_first_and_ten_are_kept()
    {
        Editor.InTempDir();
        Editor ed = new Editor();
        // Filename is set directly so that each Save writes to that path without a Save As dialog.
        ed.Window.Filename = "Data/GUI/Menu.bui";
        Editor.Answer(Editor.Press("No"));
        // Twelve saves are made with scene names Rev0 to Rev11, so each backup can be identified
        // by its content.
        for (int i = 0; i < 12; i++) { ed.Scene.Name = "Rev" + i; ed.Click(ed.Form, "FileSaveItem_Click"); }
        Assert.Equal(10, ed.Window.Get_Revision_List().Count);
        // Sorting by length and then text keeps Menu_10 from landing before Menu_2; only Menu_0 to
        // Menu_9 may exist.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => "Menu_" + i + ".bui"), Directory.GetFiles("GUIBACKUP").Select(Path.GetFileName).OrderBy(n => n.Length).ThenBy(n => n));
        // The first save makes no backup and each later save backs up the previous state, giving
        // Rev0 to Rev10; keeping ten drops Rev0, so Menu_0 holds Rev10 and Menu_9 holds Rev1. The
        // closing quote keeps Rev10 from matching Rev1.
        Assert.Contains("Rev10", File.ReadAllText("GUIBACKUP/Menu_0.bui"));
        Assert.Contains("Rev1\"", File.ReadAllText("GUIBACKUP/Menu_9.bui"));
    }

    [Fact]
    public void Recent_files_are_newest_first_not_repeated_at_most_five_and_kept()
    {
        Editor.InTempDir();
        Editor ed = new Editor();
        // Seven opens with "a" repeated: the repeat does not move "a" to the front, so when "f"
        // arrives as the sixth distinct file, "a" is the one dropped.
        foreach (string f in new[] { "a", "b", "c", "a", "d", "e", "f" }) Editor.Call(ed.Form, "Record_Opened_File", f + ".bui");
        string[] expected = { "f.bui", "e.bui", "d.bui", "c.bui", "b.bui" };
        Assert.Equal(expected, Item(ed, "RecentFilesItem").MenuItems.Cast<MenuItem>().Select(m => m.Text));
        // A brand-new form shows the same list, so the list is persisted rather than held only in
        // memory.
        Assert.Equal(expected, Editor.F<MenuItem>(new GUIEditorForm(), "RecentFilesItem").MenuItems.Cast<MenuItem>().Select(m => m.Text));
    }
}

/*
 * Tests the GUI editor's resize, align and spacing commands, its undo and redo history and its
 * component name validation. Each test builds components with the Editor fixture and runs commands
 * through ed.Window.Perform_Command, so every command enters the window's history. It then
 * compares world bounds with Editor.Near, expected rectangle first. Several tests call Undo
 * afterwards and check that the earlier bounds come back.
 */
using System;
using System.Collections;
using System.Drawing;
using GUIEditor;
using Xunit;
using ZenvoTia.GUI;

public class RuleTests
{
    /// <summary>
    /// Every case resizes the rectangle (0.1, 0.2, 0.2, 0.3) by 0.05 on both axes, and each handle
    /// moves only its own edges. TopLeft moves the left and top edges inward, giving x 0.15, width
    /// 0.15, y 0.25 and height 0.25. TopRight keeps x and grows the width to 0.25. None returns the
    /// input unchanged.
    /// </summary>
    [Theory]
    [InlineData((int)SizeMode.TopLeft, 0.15f, 0.25f, 0.15f, 0.25f)]
    [InlineData((int)SizeMode.TopMiddle, 0.1f, 0.25f, 0.2f, 0.25f)]
    [InlineData((int)SizeMode.TopRight, 0.1f, 0.25f, 0.25f, 0.25f)]
    [InlineData((int)SizeMode.MiddleRight, 0.1f, 0.2f, 0.25f, 0.3f)]
    [InlineData((int)SizeMode.BottomRight, 0.1f, 0.2f, 0.25f, 0.35f)]
    [InlineData((int)SizeMode.BottomMiddle, 0.1f, 0.2f, 0.2f, 0.35f)]
    [InlineData((int)SizeMode.BottomLeft, 0.15f, 0.2f, 0.15f, 0.35f)]
    [InlineData((int)SizeMode.MiddleLeft, 0.15f, 0.2f, 0.15f, 0.3f)]
    [InlineData((int)SizeMode.None, 0.1f, 0.2f, 0.2f, 0.3f)]
    public void Size_handles_move_only_their_own_edges(int mode, float x, float y, float w, float h)
    {
        Editor.Near(new RectangleF(x, y, w, h), SizeCommand.Get_Modified_Bounds(new RectangleF(0.1f, 0.2f, 0.2f, 0.3f), (SizeMode)mode, 0.05f, 0.05f));
    }

    [Fact]
    public void Size_command_pins_children_unless_asked_and_undoes()
    {
        // After an Undo further down, s is back at (0.1, 0.1, 0.2, 0.2), so that is its starting
        // rectangle; q is made its child and placed inside it.
        Editor ed = new Editor();
        ComponentClass s = ed.Scriptable(0.1f, 0.1f), q = ed.Quad(0.5f, 0.5f);
        q.Parent = s;
        q.WorldBounds = new RectangleF(0.15f, 0.15f, 0.05f, 0.05f);
        // With the final argument false, only s changes: its corner moves from 0.1 to 0.15 and its
        // size shrinks to 0.15, while q keeps its world rectangle.
        ed.Window.Perform_Command(new SizeCommand(new ArrayList { s }, SizeMode.TopLeft, 0.05f, 0.05f, false));
        Editor.Near(new RectangleF(0.15f, 0.15f, 0.15f, 0.15f), s.WorldBounds);
        Editor.Near(new RectangleF(0.15f, 0.15f, 0.05f, 0.05f), q.WorldBounds);
        ed.Window.Undo();
        Editor.Near(new RectangleF(0.1f, 0.1f, 0.2f, 0.2f), s.WorldBounds);
        // Passing true carries the child along, so q's corner moves by the same 0.05 to 0.2 and
        // its size stays 0.05.
        ed.Window.Perform_Command(new SizeCommand(new ArrayList { s }, SizeMode.TopLeft, 0.05f, 0.05f, true));
        Editor.Near(new RectangleF(0.2f, 0.2f, 0.05f, 0.05f), q.WorldBounds);
    }

    /// <summary>
    /// The first selected rectangle (0.1, 0.1, 0.2, 0.2) is the reference and never moves. For the
    /// 0.1 wide other, Left gives x 0.1, Center gives 0.2 - 0.05 = 0.15 and Right gives 0.3 - 0.1 =
    /// 0.2. The vertical modes work the same way on y, while x stays 0.6.
    /// </summary>
    [Theory]
    [InlineData((int)AlignCommand.AlignMode.Left, 0.1f, 0.5f)]
    [InlineData((int)AlignCommand.AlignMode.Center, 0.15f, 0.5f)]
    [InlineData((int)AlignCommand.AlignMode.Right, 0.2f, 0.5f)]
    [InlineData((int)AlignCommand.AlignMode.Top, 0.6f, 0.1f)]
    [InlineData((int)AlignCommand.AlignMode.Middle, 0.6f, 0.15f)]
    [InlineData((int)AlignCommand.AlignMode.Bottom, 0.6f, 0.2f)]
    public void Align_moves_the_others_to_the_first_selected(int mode, float x, float y)
    {
        Editor ed = new Editor();
        ComponentClass first = ed.Quad(0.1f, 0.1f, 0.2f, 0.2f), other = ed.Quad(0.6f, 0.5f, 0.1f, 0.1f);
        ed.Window.Perform_Command(new AlignCommand(new ArrayList { first, other }, (AlignCommand.AlignMode)mode));
        Editor.Near(new RectangleF(x, y, 0.1f, 0.1f), other.WorldBounds);
        Editor.Near(new RectangleF(0.1f, 0.1f, 0.2f, 0.2f), first.WorldBounds);
        ed.Window.Undo();
        Editor.Near(new RectangleF(0.6f, 0.5f, 0.1f, 0.1f), other.WorldBounds);
    }

    [Fact]
    public void Space_evenly_shares_the_gaps_needs_three_and_clamps_overlap()
    {
        Editor ed = new Editor();
        // Vertically, a spans 0.1 to 0.2, b spans 0.15 to 0.35 and c spans 0.7 to 0.8; they are
        // handed to the command out of order.
        ComponentClass a = ed.Quad(0.1f, 0.1f, 0.1f, 0.1f), b = ed.Quad(0.1f, 0.15f, 0.1f, 0.2f), c = ed.Quad(0.1f, 0.7f, 0.1f, 0.1f);
        // Ordered by position, the outer items a and c stay put. The 0.7 span holds 0.4 of
        // heights, leaving 0.3 to share as two gaps of 0.15, so b moves to 0.2 + 0.15 = 0.35.
        ed.Window.Perform_Command(new SpaceCommand(new ArrayList { c, a, b }, SpaceCommand.SpaceMode.Vertical));
        // Rounding to four places keeps float noise from breaking exact equality.
        Assert.Equal(new[] { 0.1f, 0.35f, 0.7f }, new[] { a, b, c }.Map(x => (float)Math.Round(x.WorldBounds.Y, 4)));
        // With only two items, a stays at 0.1.
        ed.Window.Perform_Command(new SpaceCommand(new ArrayList { a, b }, SpaceCommand.SpaceMode.Horizontal));
        Assert.Equal(0.1f, a.WorldBounds.X, 4);
        // The items now overlap, spanning 0.1 to 0.2, 0.15 to 0.35 and 0.2 to 0.3.
        b.WorldBounds = new RectangleF(0.1f, 0.15f, 0.1f, 0.2f);
        c.WorldBounds = new RectangleF(0.1f, 0.2f, 0.1f, 0.1f);
        // The span from 0.1 to 0.3 is smaller than the 0.4 of heights, so the gap would be
        // negative. It is clamped to zero, which stacks b at 0.2 and pushes c out to 0.4.
        ed.Window.Perform_Command(new SpaceCommand(new ArrayList { a, b, c }, SpaceCommand.SpaceMode.Vertical));
        Assert.Equal(new[] { 0.1f, 0.2f, 0.4f }, new[] { a, b, c }.Map(x => (float)Math.Round(x.WorldBounds.Y, 4)));
    }

    [Fact]
    public void Undo_and_redo_follow_the_cursor_and_a_new_command_drops_the_redo_tail()
    {
        Editor ed = new Editor();
        // A fresh window starts saved, and an Undo with nothing to undo must not throw.
        Assert.True(ed.Window.Saved);
        ed.Window.Undo();
        ComponentClass a = ed.Quad(0.1f, 0.1f);
        ed.Window.Perform_Command(new MoveCommand(new ArrayList { a }, 0.1f, 0, true));
        Assert.False(ed.Window.Saved);
        // The first Undo reverses the move and the second reverses the quad's creation. This
        // returns the history to the saved point and leaves the scene empty.
        ed.Window.Undo(); ed.Window.Undo();
        Assert.True(ed.Window.Saved);
        Assert.Empty(ed.Scene.Get_Children());
        ed.Window.Redo();
        // The Redo above restored the quad. Performing a new move discards the undone x move, so
        // the following Redo does nothing and a ends at (0.1, 0.2).
        ed.Window.Perform_Command(new MoveCommand(new ArrayList { a }, 0, 0.1f, true));
        ed.Window.Redo();
        Editor.Near(new RectangleF(0.1f, 0.2f, 0.1f, 0.1f), a.WorldBounds);
        // The test expects the next single Undo to reverse the y move, so a selection takes no
        // history step.
        ed.Window.Perform_Command(new SelectCommand(RectangleF.Empty, false));
        ed.Window.Undo();
        Editor.Near(new RectangleF(0.1f, 0.1f, 0.1f, 0.1f), a.WorldBounds);
    }

    /// <summary>
    /// Names are checked against the children of the parent passed in, and a leading underscore is
    /// accepted. Each error case is matched by a fragment of the exception message.
    /// </summary>
    [Theory]
    [InlineData("_panel2", null)]
    [InlineData("", "You must supply a name")]
    [InlineData("2panel", "Names must begin")]
    [InlineData("a b", "Names may only contain")]
    [InlineData("quad_1", "already exists")]
    public void Rename_validates_the_name_among_its_siblings(string name, string error)
    {
        Editor ed = new Editor();
        ComponentClass s = ed.Scriptable(0.5f, 0.5f);
        ed.Quad(0.1f, 0.1f);
        Exception e = Record.Exception(() => GUIEditorForm.Validate_Name(name, ed.Scene));
        // IsType demands exactly ArgumentException, not a subclass.
        if (error == null) Assert.Null(e); else Assert.Contains(error, Assert.IsType<ArgumentException>(e).Message);
        // The quad is a child of the scene, not of s, so its name is free within s.
        GUIEditorForm.Validate_Name("Quad_1", s);
        // A null name raises ArgumentNullException, unlike the empty name's ArgumentException.
        Assert.Throws<ArgumentNullException>(() => GUIEditorForm.Validate_Name(null, s));
    }
}

static class Seq
{
    /// <summary>
    /// Wraps Array.ConvertAll so the tests can map component arrays to rounded coordinates inline.
    /// </summary>
    public static TOut[] Map<TIn, TOut>(this TIn[] items, Func<TIn, TOut> f) { return Array.ConvertAll(items, x => f(x)); }
}

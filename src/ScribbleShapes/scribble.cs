/*
 * A small Windows Forms drawing program: pressing the mouse on a white panel starts a freehand
 * stroke, or an ellipse when the check box is ticked, in the selected color, and every shape is
 * kept on a stack that the panel repaints. MouseDown creates the shape, pushes it and captures the
 * mouse. MouseMove extends the shape and draws only its latest change straight onto the panel's
 * window. MouseUp finishes the shape and asks for a full repaint. Undo moves the top shape onto a
 * redo stack and redo moves it back, while a new shape or clear empties the redo stack.
 */
namespace scribble {

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public interface Drawable {
    void setColor(Color c);
    void draw(Graphics graphics);
    void drawLast(Graphics graphics);
};

/// <summary>
/// Shapes are driven as start once, then any number of move calls, then end, and setColor must run
/// before any drawing because createPen reads color_.
/// </summary>
public abstract class Shape : Drawable {
    protected Color color_;

    public abstract void start(Point point);
    public abstract void move(Point point);
    public abstract void end(Point point);

    public abstract void draw(Graphics graphics);
    public abstract void drawLast(Graphics graphics);

    /// <summary>
    /// Each call returns a new Pen, so callers wrap it in using to dispose it.
    /// </summary>
    protected Pen createPen() {
        return new Pen(color_);
    }

    public void setColor(Color c) {
        color_ = c;
    }
}

public class Stroke : Shape {
    /// <summary>
    /// Holds boxed Points in the order they were captured.
    /// </summary>
    private IList stroke_;

    public Stroke() {
        stroke_ = new ArrayList();
    }

    public override void start(Point point) {
        // Clearing first means a repeated start begins an empty stroke.
        stroke_.Clear();
        stroke_.Add(point);
    }

    public override void move(Point point) {
        stroke_.Add(point);
    }

    public override void end(Point point) {
        stroke_.Add(point);
    }

    /// <summary>
    /// DrawLines needs at least two points. A stroke that is only pressed, or whose capture was lost
    /// before release, has one and draws nothing yet.
    /// </summary>
    public override void draw(Graphics graphics) {
        Point[] points = new Point[stroke_.Count];
        stroke_.CopyTo(points, 0);
        if (points.Length > 1)
            using (Pen pen = createPen())
                graphics.DrawLines(pen, points);
    }

    /// <summary>
    /// Draws only the segment between the two newest points: for the points (0,0), (5,5), (9,2) it
    /// draws (5,5) to (9,2).
    /// </summary>
    public override void drawLast(Graphics graphics) {
        int last = stroke_.Count;

        if (last > 1)
            using (Pen pen = createPen())
                graphics.DrawLine(pen, (Point) stroke_[last-2], (Point) stroke_[last-1]);
    }
}

public class Ellipse : Shape {
    private Point one_;
    private Point two_;
    /// <summary>
    /// Keeps the corner from before the latest move so drawLast can paint over the old outline.
    /// </summary>
    private Point tmp_;

    /// <summary>
    /// Orders the two corners so the rectangle has a non-negative size: a=(10,40) and b=(4,20) give
    /// Rectangle(4,20,6,20).
    /// </summary>
    private static Rectangle bound(Point a, Point b) {
        int x_1 = a.X;
        int y_1 = a.Y;
        int x_2 = b.X;
        int y_2 = b.Y;

        if (x_1 > x_2) {
            x_2 = a.X;
            x_1 = b.X;
        }

        if (y_1 > y_2) {
            y_2 = a.Y;
            y_1 = b.Y;
        }

        int width = x_2 - x_1;
        int height = y_2 - y_1;

        return new Rectangle(x_1, y_1, width, height);
    }

    public override void start(Point point) {
        one_ = point;
        two_ = point;
        tmp_ = point;
    }

    public override void move(Point point) {
        tmp_ = two_;
        two_ = point;
    }

    public override void end(Point point) {
        tmp_ = two_;
        two_ = point;
    }

    public override void draw(Graphics graphics) {
        using (Pen pen = createPen())
            graphics.DrawEllipse(pen, bound(one_, two_));
    }

    /// <summary>
    /// Paints the previous outline in white, the panel's background, then the current one, so the
    /// ellipse follows the pointer without a full repaint.
    /// </summary>
    public override void drawLast(Graphics graphics) {
        using (Pen white = new Pen(Color.White))
            graphics.DrawEllipse(white, bound(one_, tmp_));
        using (Pen pen = createPen())
            graphics.DrawEllipse(pen, bound(one_, two_));
    }
}

public class ScribbleForm : Form {
    private System.ComponentModel.Container components = null;

	private Panel panel_;
	private Button clear_;
	private Button undo_;
	private Button redo_;

	private RadioButton black_;
	private RadioButton red_;
	private RadioButton green_;
	private CheckBox    ellipse_;
	private RadioButton blue_;

	/// <summary>
	/// Top of shapes_ is the newest shape, and top of redos_ is the most recently undone one.
	/// </summary>
	private Stack  shapes_;
    private Stack  redos_;
	private Color  color_;

    /// <summary>
    /// This is the same object as the top of shapes_, so move and end change what panel_Paint
    /// draws.
    /// </summary>
    private Shape  currentShape_;

	[STAThread]
	static void Main() {
		Application.Run(new ScribbleForm());
	}

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
    }

	private void InitializeComponent() {
		this.clear_ = new System.Windows.Forms.Button();
		this.black_ = new System.Windows.Forms.RadioButton();
		this.red_ = new System.Windows.Forms.RadioButton();
		this.green_ = new System.Windows.Forms.RadioButton();
		this.blue_ = new System.Windows.Forms.RadioButton();
		this.undo_ = new System.Windows.Forms.Button();
		this.redo_ = new System.Windows.Forms.Button();
		this.panel_ = new System.Windows.Forms.Panel();
		this.ellipse_ = new System.Windows.Forms.CheckBox();
		this.SuspendLayout();

		this.clear_.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.clear_.Location = new System.Drawing.Point(496, 264);
		this.clear_.Name = "clear_";
		this.clear_.Size = new System.Drawing.Size(56, 32);
		this.clear_.TabIndex = 1;
		this.clear_.Text = "まっさら";
		this.clear_.Click += new System.EventHandler(this.clear_Click);

		this.black_.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.black_.Location = new System.Drawing.Point(8, 272);
		this.black_.Name = "black_";
		this.black_.Size = new System.Drawing.Size(56, 24);
		this.black_.TabIndex = 2;
		this.black_.Text = "くろ";
		this.black_.Click += new System.EventHandler(this.color_Click);

		this.red_.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.red_.ForeColor = System.Drawing.Color.Red;
		this.red_.Location = new System.Drawing.Point(72, 272);
		this.red_.Name = "red_";
		this.red_.Size = new System.Drawing.Size(56, 24);
		this.red_.TabIndex = 3;
		this.red_.Tag = "";
		this.red_.Text = "あか";
		this.red_.Click += new System.EventHandler(this.color_Click);

		this.green_.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.green_.ForeColor = System.Drawing.Color.Green;
		this.green_.Location = new System.Drawing.Point(136, 272);
		this.green_.Name = "green_";
		this.green_.Size = new System.Drawing.Size(56, 24);
		this.green_.TabIndex = 4;
		this.green_.Tag = "";
		this.green_.Text = "みどり";
		this.green_.Click += new System.EventHandler(this.color_Click);

		this.blue_.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.blue_.ForeColor = System.Drawing.Color.Blue;
		this.blue_.Location = new System.Drawing.Point(200, 272);
		this.blue_.Name = "blue_";
		this.blue_.Size = new System.Drawing.Size(56, 24);
		this.blue_.TabIndex = 5;
		this.blue_.Tag = "";
		this.blue_.Text = "あお";
		this.blue_.Click += new System.EventHandler(this.color_Click);

		this.undo_.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.undo_.Location = new System.Drawing.Point(360, 264);
		this.undo_.Name = "undo_";
		this.undo_.Size = new System.Drawing.Size(56, 32);
		this.undo_.TabIndex = 6;
		this.undo_.Text = "あんどぅ";
		this.undo_.Click += new System.EventHandler(this.undo_Click);

		this.redo_.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.redo_.Location = new System.Drawing.Point(428, 264);
		this.redo_.Name = "redo_";
		this.redo_.Size = new System.Drawing.Size(56, 32);
		this.redo_.TabIndex = 7;
		this.redo_.Text = "りどぅ";
		this.redo_.Click += new System.EventHandler(this.redo_Click);

		this.panel_.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.panel_.BackColor = System.Drawing.Color.White;
		this.panel_.Location = new System.Drawing.Point(8, 8);
		this.panel_.Name = "panel_";
		this.panel_.Size = new System.Drawing.Size(552, 248);
		this.panel_.TabIndex = 8;
		this.panel_.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel_MouseUp);
		this.panel_.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
		this.panel_.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel_MouseMove);
		this.panel_.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);

		this.ellipse_.Location = new System.Drawing.Point(264, 272);
		this.ellipse_.Name = "ellipse_";
		this.ellipse_.Size = new System.Drawing.Size(88, 24);
		this.ellipse_.TabIndex = 9;
		this.ellipse_.Text = "まる";

		this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
		this.ClientSize = new System.Drawing.Size(568, 301);
		this.Controls.Add(this.ellipse_);
		this.Controls.Add(this.panel_);
		this.Controls.Add(this.redo_);
		this.Controls.Add(this.undo_);
		this.Controls.Add(this.blue_);
		this.Controls.Add(this.green_);
		this.Controls.Add(this.red_);
		this.Controls.Add(this.black_);
		this.Controls.Add(this.clear_);
		this.Name = "ScribbleForm";
		this.Text = "おえかき";
		this.ResumeLayout(false);
	}

	public ScribbleForm() {
        InitializeComponent();

        shapes_ = new Stack();
        redos_ = new Stack();

        // color_Click reads the Color from Tag, so Tag must be set before the cast two lines
        // below.
        black_.Tag = Color.Black;
        red_.Tag = Color.Red;
        green_.Tag = Color.Green;
        blue_.Tag = Color.Blue;

        color_ = (Color) black_.Tag;
        black_.Checked = true;
    }

	/// <summary>
	/// A Stack enumerates from the most recent push, so its array is reversed to paint the newest
	/// shape last, on top.
	/// </summary>
	private void panel_Paint(object sender, PaintEventArgs e) {
		object[] shapes = shapes_.ToArray();
		Array.Reverse(shapes);
		foreach (Shape shape in shapes)
			shape.draw(e.Graphics);
	}

	private void panel_MouseDown(object sender, MouseEventArgs e) {
        // MouseMove and MouseUp check Capture, so pointer movement without a press is ignored.
        panel_.Capture = true;
        // Starting a new shape discards the redo history.
        redos_.Clear();

        if (ellipse_.Checked)
            currentShape_ = new Ellipse();
		else
            currentShape_ = new Stroke();

        shapes_.Push(currentShape_);

        currentShape_.setColor(color_);
        currentShape_.start(new Point(e.X, e.Y));
	}

	private void panel_MouseMove(object sender, MouseEventArgs e) {
        if (panel_.Capture) {
            currentShape_.move(new Point(e.X, e.Y));
            // Draws outside the Paint event on a Graphics that is disposed after each move.
            using (Graphics graphics = Graphics.FromHwnd(panel_.Handle))
                currentShape_.drawLast(graphics);
        }
	}

    private void panel_MouseUp(object sender, MouseEventArgs e) {
        if (panel_.Capture) {
            currentShape_.end(new Point(e.X, e.Y));
            panel_.Invalidate();
        }

        // Released on every button release, whether or not a shape was in progress.
        panel_.Capture = false;
	}

	private void clear_Click(object sender, EventArgs e) {
        shapes_.Clear();
        redos_.Clear();

        panel_.Invalidate();
	}

	private void undo_Click(object sender, EventArgs e) {
        if (shapes_.Count > 0) {
            redos_.Push(shapes_.Pop());
            panel_.Invalidate();
        }
	}

	private void redo_Click(object sender, EventArgs e) {
        if (redos_.Count > 0) {
            shapes_.Push(redos_.Pop());
            panel_.Invalidate();
        }
	}

	private void color_Click(object sender, EventArgs e) {
		// This handler is attached only to the color radio buttons, whose Tag the constructor sets
		// to a Color.
		color_ = (Color) ((Control) sender).Tag;
	}
}

}

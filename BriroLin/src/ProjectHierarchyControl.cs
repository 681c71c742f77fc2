/*
 * Draws a project tree as boxes arranged in rows by depth, shown as a scaled-down thumbnail until
 * the mouse enters and then at full size with scrolling. AddProject links each node to an earlier
 * node by ID, and the first node added becomes the root; only that root's subtree is laid out.
 * DoLayout rebuilds nodesToDraw and usedSize from the tree whenever painting, scrolling or
 * ExpandedSize needs them. GetScreenRectangle maps layout coordinates to client coordinates, and
 * the mouse handlers use it to set hover and press states and to raise ProjectOpenRequested. One
 * timer scrolls near the edges while expanded, and another shrinks the control after the mouse
 * leaves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;

namespace BriroLin
{
    /// <summary>
    /// Layout positions are kept in a virtual space of size usedSize. Shrunken mode scales that
    /// whole space into the client area, and expanded mode shows it at 1:1, offset by the scroll
    /// offsets.
    /// </summary>
    public class ProjectHierarchyControl : UserControl
    {
        /// <summary>
        /// Padding on each side of a node's text. It is added twice to both width and height in
        /// DrawingNodeFromNode and subtracted again when the text is placed in OnPaint.
        /// </summary>
        private const int textInsetPixels = 3;
        /// <summary>
        /// Width in client pixels of the band along each edge that starts auto-scrolling while the
        /// control is expanded.
        /// </summary>
        private const int scrollMargin = 40;
        /// <summary>
        /// Sets how much time must pass between scroll steps, and is also the number of pixels
        /// moved per step.
        /// </summary>
        private const int scrollPixelsPerSec = 40;
        /// <summary>
        /// Extra width reserved in a completed node's box. It is also the unscaled side length of
        /// the drawn checkmark.
        /// </summary>
        private const int checkmarkSize = 15;

        private Color currentObjectColor = Color.Red;
        private Color otherObjectsColor = Color.Gray;
        private Color connectionColor = Color.Black;

        /// <summary>
        /// Size applied by shrinkTimer_Tick when the control collapses.
        /// </summary>
        private Size shrunkenSize = new Size(80, 80);
        /// <summary>
        /// Every node in insertion order. It is used to look up parents by ID and to reset all
        /// states on expand and shrink.
        /// </summary>
        List<Node> addedNodes = new List<Node>();
        /// <summary>
        /// Runs every 10 ms for the control's whole lifetime; each tick returns early unless the
        /// control is expanded.
        /// </summary>
        Timer scrollTimer = new Timer();
        /// <summary>
        /// One-shot delay between the mouse leaving and the control shrinking. OnMouseEnter stops
        /// it, so re-entering in time cancels the shrink.
        /// </summary>
        Timer shrinkTimer = new Timer();
        /// <summary>
        /// Time of the last scroll step, used to measure how much time has passed for the next one.
        /// </summary>
        DateTime lastScrollTime = DateTime.Now;

        #region Events

        /// <summary>
        /// Carries the ID of the node that was pressed and then released over itself.
        /// </summary>
        public class ProjectOpenEventArgs : EventArgs
        {
            string projectId;

            public string ProjectID
            {
                get { return projectId; }
            }

            public ProjectOpenEventArgs(string projectId)
            {
                this.projectId = projectId;
            }
        }

        /// <summary>
        /// Raised from OnMouseUp only while the control is expanded.
        /// </summary>
        public event EventHandler<ProjectOpenEventArgs> ProjectOpenRequested;
        /// <summary>
        /// Raised from OnMouseEnter with null event arguments, after the control has been resized.
        /// </summary>
        public event EventHandler Expanded;

        #endregion

        #region Private fields

        /// <summary>
        /// Chooses the coordinate mapping in GetScreenRectangle. Text drawing, hover, press and
        /// scrolling all happen only while it is true.
        /// </summary>
        private bool isExpanded = false;

        /// <summary>
        /// Virtual layout size. DoLayout never sets it below 1x1, so the ratios computed in
        /// GetScreenRectangle stay nonzero.
        /// </summary>
        Size usedSize = new Size(1, 1);
        /// <summary>
        /// The first node passed to AddProject. It is the root for layout and painting, and null
        /// means there is nothing to draw.
        /// </summary>
        Node topNode = null;
        /// <summary>
        /// Result of the most recent DoLayout. Hit testing in the mouse handlers uses whatever
        /// layout was computed last.
        /// </summary>
        List<DrawingNode> nodesToDraw = new List<DrawingNode>();
        private System.ComponentModel.IContainer components;

        #endregion

        #region Public properties

        public bool IsExpanded
        {
            get { return isExpanded; }
        }

        public Size ShrunkenSize
        {
            get { return shrunkenSize; }
            set { shrunkenSize = value; }
        }

        /// <summary>
        /// Runs a full layout to refresh usedSize, then clamps each dimension separately by
        /// MaximumSize.
        /// </summary>
        public Size ExpandedSize
        {
            get
            {
                using (Graphics graphics = CreateGraphics())
                {
                    DoLayout(graphics);
                    Size retVal = new Size(Math.Min(usedSize.Width, MaximumSize.Width),
                                                Math.Min(usedSize.Height, MaximumSize.Height));
                    return retVal;
                }
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Double buffering and painting only in WM_PAINT stop the full clear in OnPaint from
        /// flickering, and ResizeRedraw repaints the control whenever Size changes on expand or
        /// shrink.
        /// </summary>
        public ProjectHierarchyControl()
        {
            InitializeComponent();

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;

            scrollTimer.Interval = 10;
            scrollTimer.Tick += new EventHandler(scrollTimer_Tick);
            scrollTimer.Start();

            shrinkTimer.Tick += new EventHandler(shrinkTimer_Tick);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// The parent must be added before its children. Parents are found by a linear search that
        /// takes the first node with a matching ID. If the parent ID is empty or not found, the
        /// node has no parent, and it is only drawn if it is the first node added. For example,
        /// adding A with no parent makes A the root, and then adding B with parent A puts B in A's
        /// children.
        /// </summary>
        public void AddProject(string projectId, string text, string parentProjectId, Color color, bool isComplete)
        {
            Node node = new Node();
            node.Text = text;
            node.ID = projectId;
            node.Color = color;
            node.IsComplete = isComplete;
            if (!string.IsNullOrEmpty(parentProjectId))
            {
                for (int i = 0; i < addedNodes.Count; i++)
                {
                    if(addedNodes[i].ID == parentProjectId)
                    {
                        // The Parent setter also appends the node to the parent's children list,
                        // which is what DoLayout walks.
                        node.Parent = addedNodes[i];
                        break;
                    }
                }
            }

            addedNodes.Add(node);

            // Later nodes never replace the root, even if they have no parent.
            if (topNode == null)
                topNode = node;

            Invalidate();
        }

        /// <summary>
        /// Drops the whole tree. Drawing and hit-testing of nodes stop until AddProject sets a new
        /// root.
        /// </summary>
        public void ClearProjects()
        {
            topNode = null;
            addedNodes.Clear();
            Invalidate();
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Scroll offsets in layout pixels, subtracted only in expanded mode. They are clamped
        /// between 0 and usedSize minus the control size.
        /// </summary>
        private int scrollXOffset = 0;
        private int scrollYOffset = 0;

        /// <summary>
        /// Scroll timer tick, check if we need to scroll, and repaint if we do.
        /// </summary>
        private void scrollTimer_Tick(object sender, EventArgs e)
        {
            // Timer ticks can still arrive while the control is being disposed, so they are
            // ignored once it is.
            if (IsDisposed) return;
            if (isExpanded)
            {
                double timeSinceLastTick = (DateTime.Now - lastScrollTime).TotalSeconds;
                int scrollAmount = (int)(scrollPixelsPerSec * timeSinceLastTick);
                if (scrollAmount != 0)
                {
                    // The time is reset only when a step actually happens, so short intervals add
                    // up until they reach one pixel's worth.
                    lastScrollTime = DateTime.Now;
                }
                else
                {
                    return;
                }

                int oldX = scrollXOffset;
                int oldY = scrollYOffset;

                // MousePosition is in screen coordinates. After conversion the point can lie
                // outside the control, for example at negative X past the left edge.
                Point mouseClientCoords = PointToClient(MousePosition);

                if (mouseClientCoords.X < scrollMargin)
                {
                    scrollXOffset = Math.Max(0, scrollXOffset - scrollPixelsPerSec);
                }

                if (mouseClientCoords.Y < scrollMargin)
                {
                    scrollYOffset = Math.Max(0, scrollYOffset - scrollPixelsPerSec);
                }

                // The right and bottom limits depend on the layout size, so a layout is needed
                // only for these two edges.
                if (mouseClientCoords.X >= Width - scrollMargin || mouseClientCoords.Y >= Height - scrollMargin)
                {
                    using (Graphics graphics = CreateGraphics())
                    {
                        // Need usedSize updated
                        DoLayout(graphics);
                        if (mouseClientCoords.X >= Width - scrollMargin)
                        {
                            int maxScrollX = usedSize.Width - Width;
                            if (maxScrollX < 0) maxScrollX = 0;
                            scrollXOffset = Math.Min(maxScrollX, scrollXOffset + scrollPixelsPerSec);
                        }
                        if (mouseClientCoords.Y >= Height - scrollMargin)
                        {
                            int maxScrollY = usedSize.Height - Height;
                            if (maxScrollY < 0) maxScrollY = 0;
                            scrollYOffset = Math.Min(maxScrollY, scrollYOffset + scrollPixelsPerSec);
                        }
                    }
                }

                // Relaying out and updating hover states lets the highlight follow content that
                // scrolls under a mouse that has not moved.
                if (oldX != scrollXOffset || oldY != scrollYOffset)
                {
                    Invalidate();
                    using (Graphics graphics = CreateGraphics())
                    {
                        DoLayout(graphics);
                    }
                    UpdateNodeStates(mouseClientCoords);
                }
            }
        }


        /// <summary>
        /// Called with a node and its desired position, returns a prepared drawing node
        /// </summary>
        private DrawingNode DrawingNodeFromNode(Node node, Graphics graphics, float xPos, float yPos)
        {
            DrawingNode drawingNode = new DrawingNode();
            drawingNode.Node = node;
            
            drawingNode.Location = new PointF(xPos, yPos);
            using (Font nodeFont = new Font(Font, FontStyle.Regular))
            {
                SizeF textSize = graphics.MeasureString(node.Text, nodeFont);
                
                // The box is the measured text plus the inset on both sides. For example, text
                // measured at 60x14 gives 66x20, and 81x20 if the node is complete. Size is a
                // struct field of a class, so the width can be changed in place below.
                drawingNode.Size = new SizeF(textSize.Width + (textInsetPixels * 2),
                                            textSize.Height + (textInsetPixels * 2));

                // if the node is complete, there'll be a checkmark.
                if (node.IsComplete)
                    drawingNode.Size.Width += checkmarkSize;
            }
            return drawingNode;
        }

        /// <summary>
        /// Do layout. Calculate all node positions and the total virtual size.
        /// </summary>
        private void DoLayout(Graphics graphics)
        {
            // Cleared first so that calling this repeatedly from paint, scroll and ExpandedSize
            // never duplicates entries.
            nodesToDraw.Clear();
            float maxX = 1;
            float maxY = 1;
            if (topNode != null)
            {
                // Maps depth (0 for the root) to the nodes at that depth, in the order they are
                // visited.
                Dictionary<int, List<Node>> levels = new Dictionary<int, List<Node>>();

                // Two stacks pushed and popped in step, so each popped node comes with its own
                // depth. The walk is depth-first, and siblings come out in reverse of the order
                // they were added.
                Stack<Node> toExamine = new Stack<Node>();
                Stack<int> toExamineLevels = new Stack<int>();
                toExamine.Push(topNode);
                toExamineLevels.Push(0);

                // visit all nodes, buld levels dictionary
                int maxLevel = 0;
                while (toExamine.Count != 0)
                {
                    Node node = toExamine.Pop();
                    int level = toExamineLevels.Pop();
                    if (!levels.ContainsKey(level))
                        levels.Add(level, new List<Node>());
                    levels[level].Add(node);
                    Node[] children = node.GetChildren();
                    for (int i = 0; i < children.Length; i++)
                    {
                        toExamine.Push(children[i]);
                        toExamineLevels.Push(level + 1);
                        if (level + 1 > maxLevel)
                            maxLevel = level + 1;
                    }
                }

                // sort everything so that children are always below the matching parent
                // The basic algorithm is to go down the list until we find 2 consecutive nodes with different parents.
                // then we look for the next node with the right parent, and switch it.
                // This is sufficient because we're first separating all the top-level trees and then
                // the sub-trees recursively
                for (int level = 0; level < maxLevel; level++)
                {
                    // Covers depths 0 through maxLevel-1. For example, parents [P, Q, P] find a
                    // mismatch at index 0, then find index 2 with parent P and swap it into index
                    // 1, which gives [P, P, Q].
                    List<Node> nodes = levels[level];
                    for (int i = 0; i < nodes.Count - 1; i++)
                    {
                        if (nodes[i].Parent != nodes[i + 1].Parent)
                        {
                            for (int j = i + 1; j < nodes.Count; j++)
                            {
                                if (nodes[i].Parent == nodes[j].Parent)
                                {
                                    Node swap = nodes[i + 1];
                                    nodes[i + 1] = nodes[j];
                                    nodes[j] = swap;
                                    break;
                                }
                            }
                        }
                    }
                }

                // We now have a dictionary with all nodes, ordered by level. We can do the layout.
                List<Node> tempList = new List<Node>();

                // Vertical distance between rows. A node at depth 2 gets y = 15 + 50*2 = 115.
                float levelHeight = 50;
                // The next free x on each row. It starts at a 15-pixel margin and moves right as
                // nodes are placed.
                float[] levelSpacing = new float[maxLevel+1];
                for (int i = 0; i < levelSpacing.Length; i++)
                {
                    levelSpacing[i] = 15;
                }

                // Working from the deepest row lets each leaf pull its whole unplaced ancestor
                // chain into the same column.
                for (int level = maxLevel; level >= 0; level--)
                {
                    List<Node> nodes = levels[level];
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        // tempList holds the nodes already placed. Contains is a linear search, so
                        // this pass grows quadratically with the number of nodes.
                        if (!tempList.Contains(nodes[i]))
                        {
                            // The column x is the largest next-free position among this row and
                            // the rows of every unplaced ancestor, so no box in the chain overlaps
                            // one already placed. For example, if rows 0 to 2 have free x 15, 111
                            // and 60, a leaf at depth 2 with two unplaced ancestors gets x = 111.
                            float x = levelSpacing[level];
                            Node ancestor = nodes[i].Parent;
                            int ancestorLevel = level - 1;
                            while (ancestor != null)
                            {
                                if (tempList.Contains(ancestor))
                                    break;
                                x = Math.Max(levelSpacing[ancestorLevel], x);
                                ancestor = ancestor.Parent;
                                ancestorLevel--;
                            }

                            ancestor = nodes[i];
                            ancestorLevel = level;
                            // Places the node and then each unplaced ancestor above it, stopping
                            // at the first ancestor that was placed by an earlier chain.
                            while (ancestor != null)
                            {
                                if (tempList.Contains(ancestor))
                                    break;
                                float y = 15 + levelHeight * ancestorLevel;
                                DrawingNode drawingNode = DrawingNodeFromNode(ancestor, graphics, x, y);
                                nodesToDraw.Add(drawingNode);

                                // Moves that row's next free x past this box plus a 30-pixel gap.
                                // For example, x = 15 with width 66 gives 111. maxX then records
                                // the right edge plus a 15-pixel margin, which is 96.
                                levelSpacing[ancestorLevel] = x + drawingNode.Size.Width + 30;
                                maxX = Math.Max(levelSpacing[ancestorLevel] - 15, maxX);
                                tempList.Add(ancestor);
                                ancestor = ancestor.Parent;
                                ancestorLevel--;
                            }

                        }
                    }
                }
                // The height covers every row plus margins. For example, a tree with maxLevel 1
                // gives 30 + 50*2 = 130.
                maxY = 30 + levelHeight * (maxLevel+1);
            }

            // Truncating to int can cut off a fraction of a pixel at the right edge.
            usedSize = new Size((int)maxX, (int)maxY);
        }

        /// <summary>
        /// Paint using the calculated node layout. The layout is recalculated first.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // clear whole thing
            e.Graphics.Clear(BackColor);

            if (topNode != null)
            {
                DoLayout(e.Graphics);

                // Compares every pair of drawn nodes to find parent-child links. Each line runs
                // from the center of the parent's box to the top center of the child's box.
                for (int i = 0; i < nodesToDraw.Count; i++)
                {
                    foreach (DrawingNode node in nodesToDraw)
                    {
                        if (node.Node.Parent == nodesToDraw[i].Node)
                        {
                            Rectangle rect = GetScreenRectangle(nodesToDraw[i]);
                            Rectangle rect2 = GetScreenRectangle(node);
                            PointF lineStartPoint = new PointF(rect.Location.X + (rect.Size.Width / 2), rect.Location.Y + (rect.Size.Height / 2));
                            PointF lineEndPoint = new PointF(rect2.Location.X + (rect2.Size.Width / 2), rect2.Location.Y);
                            e.Graphics.DrawLine(Pens.Black, lineStartPoint, lineEndPoint);
                        }
                    }
                }

                for (int i = 0; i < nodesToDraw.Count; i++)
                {
                    Rectangle rect = GetScreenRectangle(nodesToDraw[i]);
                    if (nodesToDraw[i].Node.State == NodeState.Hovered ||
                        nodesToDraw[i].Node.State == NodeState.Pressed)
                    {
                        // The enlarged box matches the Inflate(3, 3) used for invalidation in the
                        // mouse handlers, so the repainted area covers it.
                        rect.Inflate(3, 3);
                    }
                    // The path is a GDI+ resource, so the finally block disposes it even if
                    // drawing throws.
                    GraphicsPath path = Drawing.GetRoundedRectangle(rect, 0);
                    try
                    {
                        // The fill is a vertical gradient between the node color and a much
                        // lighter version of it, with a dark outline. Pressing darkens only the
                        // gradient's base color.
                        Color colorBase = nodesToDraw[i].Node.Color;
                        Color colorTop = ControlPaint.LightLight(colorBase);
                        Color colorBottom = ControlPaint.Dark(colorBase);
                        if (nodesToDraw[i].Node.State == NodeState.Pressed)
                        {
                            colorBase = ControlPaint.Dark(colorBase);
                        }

                        using (Brush brush = new LinearGradientBrush(rect, colorBase, colorTop, 90))
                        {
                            e.Graphics.FillPath(brush, path);
                            using (Pen drawingPen = new Pen(colorBottom))
                            {
                                e.Graphics.DrawPath(drawingPen, path);
                            }
                        }

                        // Draw the text in a buffer, then as one unit. This will make sure we get 
                        // nicer looking text.
                        if (nodesToDraw[i].Node.Text != string.Empty && isExpanded)
                        {
                            using (Font nodeFont = new Font(Font, FontStyle.Regular))
                            {
                                SizeF textSize = e.Graphics.MeasureString(nodesToDraw[i].Node.Text, nodeFont);
                                // One extra pixel in each dimension keeps the truncated float size
                                // from clipping the last row or column of the text.
                                using (Bitmap buffer = new Bitmap((int)textSize.Width + 1, (int)textSize.Height + 1))
                                {
                                    using (Graphics bufferGraphics = Graphics.FromImage(buffer))
                                    {
                                        bufferGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                                        // A transparent background means only the text pixels
                                        // cover the gradient when the buffer is drawn.
                                        bufferGraphics.Clear(Color.Transparent);
                                        bufferGraphics.DrawString(nodesToDraw[i].Node.Text, nodeFont, Brushes.Black, new PointF(0, 0));
                                    }

                                    float fullTextWidth = textSize.Width;
                                    int checkmarkSpace = nodesToDraw[i].Node.IsComplete ? checkmarkSize : 0;                                        
                                    float availableUIWidth = rect.Width - (textInsetPixels * 2) - checkmarkSpace;
                                    // In expanded mode the box was sized from this same
                                    // measurement, so scale is close to 1. For example, text
                                    // measured at 60.4 gives a box of 66.4, truncated to 66, so 60
                                    // pixels are available and the scale is about 0.993.
                                    float scale = availableUIWidth / fullTextWidth;
                                    
                                    RectangleF destinationRect = new RectangleF(
                                        rect.X + textInsetPixels * scale,
                                        rect.Y + textInsetPixels * scale,
                                        availableUIWidth,
                                        (rect.Height - (textInsetPixels * 2)) * scale);
                                    // Stretches the whole buffer into the destination rectangle,
                                    // which shrinks or widens the text to fit the box.
                                    e.Graphics.DrawImage(buffer,
                                        new Rectangle((int)destinationRect.X, (int)destinationRect.Y, (int)destinationRect.Width, (int)destinationRect.Height),
                                        0, 0, buffer.Width, buffer.Height, GraphicsUnit.Pixel);

                                    // Draw a green checkmark
                                    e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                    if (nodesToDraw[i].Node.IsComplete)
                                    {
                                        // The checkmark sits just past the text area, inside the
                                        // extra width reserved for completed nodes.
                                        e.Graphics.DrawImage(transparentBackgroundCheckmark,
                                            destinationRect.Right,
                                            rect.Y + textInsetPixels * scale,
                                            checkmarkSize * scale,
                                            checkmarkSize * scale);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        path.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// In shrunken mode the whole layout is scaled to the control, with each axis scaled on its
        /// own. For example, a layout of 400x200 in an 80x80 control gives ratios 5 and 2.5, so a
        /// node at (15, 15) of size 66x20 maps to (3, 6) with size 13x8. In expanded mode,
        /// positions only have the scroll offsets subtracted.
        /// </summary>
        private Rectangle GetScreenRectangle(DrawingNode node)
        {
            float imageToScreenX = (float)usedSize.Width / Width;
            float imageToScreenY = (float)usedSize.Height / Height;
            if (!isExpanded)
            {
                Rectangle result = new Rectangle(
                                    (int)(node.Location.X / imageToScreenX),
                                    (int)(node.Location.Y / imageToScreenY),
                                    (int)(node.Size.Width / imageToScreenX),
                                    (int)(node.Size.Height / imageToScreenY));

                // Make sure none of the coordinates are 0s which leads to exceptions
                if (result.Width == 0) result.Size = new Size(result.Width + 1, result.Height);
                if (result.Height == 0) result.Size = new Size(result.Width, result.Height + 1);

                return result;
            }
            else 
            {
                Rectangle result = new Rectangle(
                (int)((node.Location.X) - scrollXOffset ),
                (int)((node.Location.Y) - scrollYOffset),
                (int)node.Size.Width,
                (int)node.Size.Height);
                return result;
            }
        }

        /// <summary>
        /// Called for drag / hover / click logic
        /// </summary>
        /// <param name="mouseClientCoords">The position of the mouse, in client coords</param>
        private void UpdateNodeStates(Point mouseClientCoords)
        {
            if (isExpanded)
            {
                // special cases: if any is pressed, it's pressed.
                for(int i=0;i<nodesToDraw.Count;i++)
                {
                    if (nodesToDraw[i].Node.State == NodeState.Pressed)
                        return;
                }

                for (int i = 0; i < nodesToDraw.Count; i++)
                {
                    if (GetScreenRectangle(nodesToDraw[i]).Contains(mouseClientCoords))
                    {
                        if (nodesToDraw[i].Node.State != NodeState.Hovered)
                        {
                            nodesToDraw[i].Node.State = NodeState.Hovered;
                            Rectangle updateRect = GetScreenRectangle(nodesToDraw[i]);
                            updateRect.Inflate(3, 3);
                            Invalidate(updateRect);
                        }
                    }
                    else if (nodesToDraw[i].Node.State != NodeState.None)
                    {
                        nodesToDraw[i].Node.State = NodeState.None;
                        Rectangle updateRect = GetScreenRectangle(nodesToDraw[i]);
                        updateRect.Inflate(3, 3);
                        Invalidate(updateRect);
                    }
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            UpdateNodeStates(e.Location);
        }

        /// <summary>
        /// Any pending shrink is cancelled first. ExpandedSize is applied before isExpanded is set,
        /// and all states are reset so that no highlight carries over from before.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            shrinkTimer.Stop();
            base.OnMouseEnter(e);
            Size = ExpandedSize;
            isExpanded = true;
            for (int i = 0; i < addedNodes.Count; i++)
            {
                addedNodes[i].State = NodeState.None;
            }
            if (Expanded != null)
            {
                Expanded(this, null);
            }
        }

        /// <summary>
        /// The shrink is delayed by 500 ms rather than done at once, so a brief exit and re-entry
        /// does not collapse the control.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            shrinkTimer.Interval = 500;
            shrinkTimer.Start();
        }

        /// <summary>
        /// A one-shot timer. Setting Size triggers a repaint through ResizeRedraw, which then draws
        /// the shrunken view.
        /// </summary>
        private void shrinkTimer_Tick(object sender, EventArgs e)
        {
            shrinkTimer.Stop();
            Size = shrunkenSize;
            isExpanded = false;
            for (int i = 0; i < addedNodes.Count; i++)
            {
                addedNodes[i].State = NodeState.None;
            }
        }

        /// <summary>
        /// Any mouse button presses the node under the cursor and clears the state of every other
        /// node.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (isExpanded)
            {
                for (int i = 0; i < nodesToDraw.Count; i++)
                {
                    if (GetScreenRectangle(nodesToDraw[i]).Contains(e.Location))
                    {
                        nodesToDraw[i].Node.State = NodeState.Pressed;
                        Rectangle updateRect = GetScreenRectangle(nodesToDraw[i]);
                        updateRect.Inflate(3, 3);
                        Invalidate(updateRect);
                    }
                    else if (nodesToDraw[i].Node.State != NodeState.None)
                    {
                        nodesToDraw[i].Node.State = NodeState.None;
                        Rectangle updateRect = GetScreenRectangle(nodesToDraw[i]);
                        updateRect.Inflate(3, 3);
                        Invalidate(updateRect);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the pressed node. The open request is raised only if the cursor is still over
        /// that node, so moving off before releasing cancels the click. UpdateNodeStates then
        /// brings back the hover highlight.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (isExpanded)
            {
                for (int i = 0; i < nodesToDraw.Count; i++)
                {
                    if (nodesToDraw[i].Node.State == NodeState.Pressed)
                    {
                        nodesToDraw[i].Node.State = NodeState.None;
                        Rectangle updateRect = GetScreenRectangle(nodesToDraw[i]);
                        updateRect.Inflate(3, 3);
                        Invalidate(updateRect);

                        // And notify about the click if in the right location
                        if (GetScreenRectangle(nodesToDraw[i]).Contains(e.Location) &&
                            ProjectOpenRequested != null)
                            ProjectOpenRequested(this, new ProjectOpenEventArgs(nodesToDraw[i].Node.ID));
                    }
                }

                UpdateNodeStates(e.Location);
            }
        }

        /// <summary>
        /// Interaction state of a node, which controls how it is drawn in OnPaint.
        /// </summary>
        public enum NodeState
        {
            None,
            Hovered,
            Pressed
        };

        /// <summary>
        /// A tree node whose Parent setter keeps the parent's children list in step. The Text
        /// setter stores null as an empty string.
        /// </summary>
        private class Node
        {
            bool isComplete = false;
            NodeState state = NodeState.None;
            Color color = Color.SeaGreen;
            string text = "This is a node";
            string id = null;
            Node parent = null;
            List<Node> children = new List<Node>();

            public bool IsComplete
            {
                get { return isComplete; }
                set { isComplete = value; }
            }

            public NodeState State
            {
                get { return state; }
                set { state = value; }
            }

            public Color Color
            {
                get { return color; }
                set { color = value; }
            }

            public string Text
            {
                get { return text; }
                set
                {
                    if (value == null)
                        text = "";
                    else
                        text = value;
                }
            }

            public string ID
            {
                get { return id; }
                set { id = value; }
            }

            public Node()
            {

            }

            /// <summary>
            /// ToArray returns a copy, so callers can walk the array even if the children list
            /// changes later.
            /// </summary>
            public Node[] GetChildren()
            {
                return children.ToArray();
            }

            /// <summary>
            /// Assigning a new parent first removes the node from its old parent's list, and
            /// assigning null detaches it completely.
            /// </summary>
            public Node Parent
            {
                get { return parent; }
                set
                {
                    if (parent != null)
                    {
                        parent.children.Remove(this);
                    }

                    parent = value;
                    if (parent != null)
                    {
                        parent.children.Add(this);
                    }
                }
            }
        }

        /// <summary>
        /// A node's position and size in layout coordinates, before any scaling or scrolling.
        /// </summary>
        private class DrawingNode
        {
            public PointF Location;
            public SizeF Size;
            public Node Node;
        }

        #endregion
        /// <summary>
        /// Both timers are stopped and disposed whatever the value of disposing. Setting them to
        /// null makes any later Dispose call skip them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (scrollTimer != null)
            {
                scrollTimer.Stop();
                scrollTimer.Dispose();
                scrollTimer = null;
            }
            if (shrinkTimer != null)
            {
                shrinkTimer.Stop();
                shrinkTimer.Dispose();
                shrinkTimer = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        /// <summary>
        /// Shared by every instance of the control and prepared once in the static constructor.
        /// </summary>
        static Bitmap transparentBackgroundCheckmark;

        /// <summary>
        /// For Format32bppArgb, each pixel is stored in memory as blue, green, red, alpha, so
        /// offsets 2 and 0 are red and blue, and offset 3 is alpha. The bits are copied out,
        /// edited, copied back and then unlocked, and the bitmap must be unlocked before it can be
        /// drawn.
        /// </summary>
        static ProjectHierarchyControl()
        {
            transparentBackgroundCheckmark = Resources.GreenCheck;

            // Make pixels with high red and blue values fully transparent,
            // and all other pixels half transparent.
            BitmapData lockData = transparentBackgroundCheckmark.LockBits(new Rectangle(0, 0,
                transparentBackgroundCheckmark.Width,
                transparentBackgroundCheckmark.Height),
                 ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

            // Holds every locked row, including any stride padding.
            byte[] backgroundData = new byte[lockData.Stride * lockData.Height];

            Marshal.Copy(lockData.Scan0, backgroundData, 0, lockData.Stride * lockData.Height);

            // Byte offset of the current pixel, which moves forward 4 bytes per pixel.
            int current = 0;
            for (int row = 0; row < lockData.Height; row++)
            {
                for (int col = 0; col < transparentBackgroundCheckmark.Width; col++)
                {
                    if (backgroundData[current + 2] > 0x80 &&
                        backgroundData[current + 0] > 0x80)
                    {
                        backgroundData[current + 3] = 0;
                    }
                    else
                    {
                        backgroundData[current + 3] = 128;
                    }

                    current += 4;
                }
            }
            Marshal.Copy(backgroundData, 0, lockData.Scan0, lockData.Stride * lockData.Height);
            transparentBackgroundCheckmark.UnlockBits(lockData);
        }
    }
}

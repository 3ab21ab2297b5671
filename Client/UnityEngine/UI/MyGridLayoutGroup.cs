/*
 * Grid layout built on Unity's LayoutGroup that places children like GridLayoutGroup but gives
 * each cell its own width, read from the child's LayoutElement.minWidth, so rows fill the
 * available width. In the vertical pass each cell gets an equal share, unless a child is wider
 * than that share. Then that child stays wide and the rest of the row is split among the others.
 * Cells are positioned by summing the widths to their left. Shortly after Start, Prepared pushes
 * the equal width to each child's BigInfoButtonController and sets prepared. Every child needs a
 * LayoutElement and a BigInfoButtonController.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class MyGridLayoutGroup : LayoutGroup
    {
        [SerializeField]
        protected Corner m_StartCorner = Corner.UpperLeft;
        [SerializeField]
        protected Axis m_StartAxis = Axis.Horizontal;
        [SerializeField]
        protected Vector2 m_CellSize = new Vector2(100, 100);

        [SerializeField]
        protected Vector2 m_Spacing = Vector2.zero;
        [SerializeField]
        protected Constraint m_Constraint = Constraint.Flexible;
        [SerializeField]
        protected int m_ConstraintCount = 2;
        /// <summary>
        /// Set by Prepared from the rect width; MinWidth is the equal column width and the other
        /// two are that width times ScaleFactor.
        /// </summary>
        public int MinWidth;
        public int PreferedWidth;
        public int DefaultWidth;

        public float ScaleFactor = 1.8f;

        /// <summary>
        /// True once DelayUIUpdate has finished; it gates the ChangeWidth calls made during layout.
        /// </summary>
        protected bool prepared;

        protected MyGridLayoutGroup() { }

        #region Axis
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        #endregion

        #region Corner

        public enum Corner
        {
            UpperLeft = 0, UpperRight = 1,
            LowerLeft = 2, LowerRight = 3
        }
        #endregion

        #region Constraint
        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2,
        }
        #endregion

        public Corner startCorner { get { return m_StartCorner; } set { SetProperty(ref m_StartCorner, value); } }
        public Axis startAxis { get { return m_StartAxis; } set { SetProperty(ref m_StartAxis, value); } }
        public Vector2 cellSize { get { return m_CellSize; } set { SetProperty(ref m_CellSize, value); } }
        public Vector2 spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }
        public Constraint constraint { get { return m_Constraint; } set { SetProperty(ref m_Constraint, value); } }
        public int constraintCount { get { return m_ConstraintCount; } set { SetProperty(ref m_ConstraintCount, value); } }
        protected override void Start()
        {
            StartCoroutine(DelayUIUpdate());

        }
        
        /// <summary>
        /// Overridden without calling the base, so enabling runs none of LayoutGroup's OnEnable
        /// work.
        /// </summary>
        protected override void OnEnable()
        {
           
        }
        
        protected override void OnDisable()
        {
            // Start runs once per component, so after a disable prepared stays false unless
            // DelayUIUpdate is started again.
            prepared = false;
        }

        public IEnumerator DelayUIUpdate()
        {
            yield return new WaitForSeconds(0.01f);
            Prepared(true);
            prepared = true;
        }
        
        /// <summary>
        /// Width of one column when m_ConstraintCount columns and their gaps fill the rect. With
        /// width 1000, padding 10 and 10, spacing 20 and a count of 2, (1000 - 20 - 20) / 2 gives
        /// 480. MinWidth is then 480 and the other two become (int)(480 * 1.8) = 864; with inter
        /// true each child is resized to 480.
        /// </summary>
        private void Prepared(bool inter = false)
        {
            float rectWidth = rectTransform.rect.size.x;
            float arg1 = rectWidth - padding.right - padding.left - (spacing.x* (m_ConstraintCount-1));
            float width =  arg1 / m_ConstraintCount;
            
        
            MinWidth = (int)width;
            PreferedWidth = DefaultWidth = (int)(width * (ScaleFactor));

            if(inter)
            {
                for (int i = 0; i < rectChildren.Count; i++)
                {
                    rectChildren[i].GetComponent<BigInfoButtonController>().ChangeWidth((int)width);
            }
            }

        }

        /// <summary>
        /// Index of the child in the same row as child i at column index. Horizontally with 3 per
        /// row, i = 4 gives 3 + index, so 3, 4 or 5. Vertically, where cellsPerMainAxis counts
        /// rows, it is index * rows plus the row of child i.
        /// </summary>
        private int GetRowIndex(int i, int index, int cellsPerMainAxis)
        {
            return startAxis == Axis.Horizontal ? i - i % cellsPerMainAxis + index : index * cellsPerMainAxis + i % cellsPerMainAxis;
        }

        /// <summary>
        /// The size requests use cellSize.x per column, not the per-child widths.
        /// </summary>
        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();

            int minColumns = 0;
            int preferredColumns = 0;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                minColumns = preferredColumns = m_ConstraintCount;
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                // The -0.001 keeps an exact quotient from rounding up on float error: 7 children
                // in 3 rows give 3 columns, and 6 give 2.
                minColumns = preferredColumns = Mathf.CeilToInt(rectChildren.Count / (float)m_ConstraintCount - 0.001f);
            }
            else
            {
                minColumns = 1;
                // Flexible prefers a near-square grid: 10 children give ceil(3.16) = 4 columns.
                preferredColumns = Mathf.CeilToInt(Mathf.Sqrt(rectChildren.Count));
            }
            SetLayoutInputForAxis(
                padding.horizontal + (cellSize.x + spacing.x) * minColumns - spacing.x,
                padding.horizontal + (cellSize.x + spacing.x) * preferredColumns - spacing.x,
                -1, 0);
        }

        public override void CalculateLayoutInputVertical()
        {
            int minRows = 0;
            if (m_Constraint == Constraint.FixedColumnCount)
            {
                minRows = Mathf.CeilToInt(rectChildren.Count / (float)m_ConstraintCount - 0.001f);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                minRows = m_ConstraintCount;
            }
            else
            {

                float width = rectTransform.rect.size.x;
                // How many cells fit across: width 500, no padding, cell 100 and spacing 10 give
                // floor(510.001 / 110) = 4, so 10 children need 3 rows.
                int maxCellCount = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
                minRows = Mathf.CeilToInt(rectChildren.Count / (float)maxCellCount);
            }

            float minSpace = padding.vertical + (cellSize.y + spacing.y) * minRows - spacing.y;
            // Min and preferred height are the same, with no flexible size.
            SetLayoutInputForAxis(minSpace, minSpace, -1, 1);
        }

        public override void SetLayoutHorizontal()
        {
            SetCellsAlongAxis(0);
        }

        public override void SetLayoutVertical()
        {
            SetCellsAlongAxis(1);
        }

        /// <summary>
        /// Axis 0 only takes control of anchors, position and size and sets every child to
        /// cellSize. Axis 1 computes the widths and both positions, replacing each child's width
        /// with its minWidth.
        /// </summary>
        private void SetCellsAlongAxis(int axis)
        {
            // Normally a Layout Controller should only set horizontal values when invoked for the horizontal axis
            // and only vertical values when invoked for the vertical axis.
            // However, in this case we set both the horizontal and vertical position when invoked for the vertical axis.
            // Since we only set the horizontal position and not the size, it shouldn't affect children's layout,
            // and thus shouldn't break the rule that all horizontal layout must be calculated before all vertical layout.

            if (axis == 0)
            {
                // Only set the sizes when invoked for horizontal axis, not the positions.
                for (int i = 0; i < rectChildren.Count; i++)
                {
                    RectTransform rect = rectChildren[i];

                    m_Tracker.Add(this, rect,
                        DrivenTransformProperties.Anchors |
                        DrivenTransformProperties.AnchoredPosition |
                        DrivenTransformProperties.SizeDelta);
                    
                    rect.anchorMin = Vector2.up;
                    rect.anchorMax = Vector2.up;

                     
                    rect.sizeDelta = cellSize;

                }
                return;
            }

            float width = rectTransform.rect.size.x;
            float height = rectTransform.rect.size.y;

            int cellCountX = 1;
            int cellCountY = 1;

            if (m_Constraint == Constraint.FixedColumnCount)
            {
                cellCountX = m_ConstraintCount;
                cellCountY = Mathf.CeilToInt(rectChildren.Count / (float)cellCountX - 0.001f);
            }
            else if (m_Constraint == Constraint.FixedRowCount)
            {
                cellCountY = m_ConstraintCount;
                cellCountX = Mathf.CeilToInt(rectChildren.Count / (float)cellCountY - 0.001f);
            }
            else
            {
                cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
                cellCountY = Mathf.Max(1, Mathf.FloorToInt((height - padding.vertical + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
            }

            // cornerX is 1 for the right corners and cornerY is 1 for the lower ones; these flip
            // the column or row order.
            int cornerX = (int)startCorner % 2;
            int cornerY = (int)startCorner / 2;

            int cellsPerMainAxis, actualCellCountX, actualCellCountY;
            if (startAxis == Axis.Horizontal)
            {
                cellsPerMainAxis = cellCountX;
                // Clamped to the children present, so requiredSpace and the flipped positions
                // count only the cells in use.
                actualCellCountX = Mathf.Clamp(cellCountX, 1, rectChildren.Count);
                actualCellCountY = Mathf.Clamp(cellCountY, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
            }
            else
            {
                cellsPerMainAxis = cellCountY;
                actualCellCountY = Mathf.Clamp(cellCountY, 1, rectChildren.Count);
                actualCellCountX = Mathf.Clamp(cellCountX, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
            }

            Vector2 requiredSpace = new Vector2(
                actualCellCountX * cellSize.x + (actualCellCountX - 1) * spacing.x,
                actualCellCountY * cellSize.y + (actualCellCountY - 1) * spacing.y
                );
            // The alignment offsets come from cellSize.x, not from the final per-child widths.
            Vector2 startOffset = new Vector2(
                GetStartOffset(0, requiredSpace.x),
                GetStartOffset(1, requiredSpace.y)
                );

            // Uses the column count for the gaps between the cells of a row.
            float everywidth = (width - padding.right - padding.left - (spacing.x * (cellCountX - 1)));

            // Equal share per cell. The cast applies to everywidth before the integer division, so
            // 961.5 over 2 gives 480.
            int width3 = (int)everywidth / cellsPerMainAxis;
            bool hasInvoke = false;

            for (int i = 0; i < rectChildren.Count;i++)
            {
                int x;
                int y;
                if (startAxis == Axis.Horizontal)
                {
                    x = i % cellsPerMainAxis;
                    y = i / cellsPerMainAxis;
                }
                else
                {
                    x = i / cellsPerMainAxis;
                    y = i % cellsPerMainAxis;
                }
                if (cornerX == 1)
                    x = actualCellCountX - 1 - x;
                if (cornerY == 1)
                    y = actualCellCountY - 1 - y;

                // First pass: widths are read from and written back to each child's
                // LayoutElement.minWidth, so they carry over into later layout passes.
                float width1 = rectChildren[i].GetComponent<LayoutElement>().minWidth;

                // hasInvoke marks that a wide child has already split this row; it is cleared
                // where x is 0.
                if (x == 0)
                {
                    hasInvoke = false;
                }

                // Worked row from a left corner with everywidth 960, 3 per row and a share of 320,
                // where the middle child wants 400. Child 0 first gets 320. Child 1 then sets v =
                // (960 - 400) / 2 = 280 on children 0 and 2, and with hasInvoke set neither child
                // 1 nor child 2 is reset to 320. The row totals 280 + 400 + 280 = 960.
                if (width1 > width3)
                {
                    // With one cell per row nothing is split and the child gets the equal share
                    // below.
                    if (cellsPerMainAxis > 1)
                    {
                        hasInvoke = true;
                        int v = ((int)(everywidth - width1)) / (cellsPerMainAxis - 1);

                        for (int index = 0; index < actualCellCountX; index++)
                        {
                            int tempIndex = GetRowIndex(i, index, cellsPerMainAxis);
                            // The count check skips empty slots in a short last row.
                            if (tempIndex != i && rectChildren.Count > tempIndex)
                            {
                                rectChildren[tempIndex].GetComponent<LayoutElement>().minWidth = v;
                                // Before prepared, only minWidth changes and the child's
                                // controller is not told.
                                if (prepared)
                                {
                                    rectChildren[tempIndex].GetComponent<BigInfoButtonController>().ChangeWidth(v);
                                }
                            }
                        }
                    }

                 
                }

                 

                // A row with no wide child ends with every cell at the equal share.
                if(!hasInvoke)
                        rectChildren[i].GetComponent<LayoutElement>().minWidth = width3;

               
            }
            float offsetWidth = 0;
            for (int i = 0; i < rectChildren.Count; i++)
            {
                int x;
                int y;
                if (startAxis == Axis.Horizontal)
                {
                    x = i % cellsPerMainAxis;
                    y = i / cellsPerMainAxis;
                }
                else
                {
                    x = i / cellsPerMainAxis;
                    y = i % cellsPerMainAxis;
                }
                if (cornerX == 1)
                    x = actualCellCountX - 1 - x;
                if (cornerY == 1)
                    y = actualCellCountY - 1 - y;

                // Second pass: positions use the widths settled in the first pass.
                float realWidth = rectChildren[i].GetComponent<LayoutElement>().minWidth;
                // X offset is the sum of the widths of the cells left of this one in its row.
                offsetWidth = 0;
                for (int index = 0; index < actualCellCountX; index++)
                {
                    int tempIndex = GetRowIndex(i, index, cellsPerMainAxis);
                    // Mirrors index the same way x was mirrored, so the comparison uses on-screen
                    // columns.
                    int tempX = cornerX == 1 ? actualCellCountX - 1 - index : index;
                    if (tempX < x)
                        offsetWidth += rectChildren.Count > tempIndex ? rectChildren[tempIndex].GetComponent<LayoutElement>().minWidth : width3;
                }

                // For the row 280, 400, 280 with spacing 20, the third cell starts at
                // startOffset.x plus 680 + 2 * 20.
                SetChildAlongAxis(rectChildren[i], 0, startOffset.x + offsetWidth + spacing[0] * x, realWidth);
                // Rows keep the fixed cellSize.y height and spacing.
                SetChildAlongAxis(rectChildren[i], 1, startOffset.y + (cellSize[1] + spacing[1]) * y, cellSize[1]);
            }
        }
    }
}

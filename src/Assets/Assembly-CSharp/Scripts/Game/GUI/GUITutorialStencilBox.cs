/*
 * Highlights a target rectangle for the tutorial by surrounding it with four stencil sprites
 * placed left, right, below and above it. It resizes any BoxCollider on them to match and places
 * an arrow at the rectangle's edge. Rectangles are in the local space of the NGUI root and can be
 * derived from a widget through GetWidgetRect. DisableTutorialBox hides the sprites and the arrow
 * again.
 */
namespace Game.Battle
{
    using UnityEngine;

    public class GUITutorialStencilBox : GameGUIIElement
    {
        public UISprite[] stencilTexture;
        public GameObject arrowObject;
        /// <summary>
        /// Number of stencil sprites needed. With fewer, EnableTutorialBox does nothing, and only
        /// indices 0 to 3 are ever placed.
        /// </summary>
        public static int stencilArrayMax = 4;

        private void Start()
        {
        }

        public override void OnBegin()
        {
            this.gameObject.transform.localPosition = Vector3.zero;
        }

        public override void OnUpdate()
        {
        }

        public override void OnEnd()
        {
        }

        /// <summary>
        /// Moves the widget's world position into its root's local space, then adds the corner
        /// offsets: localCorners[1] is top-left and [3] is bottom-right. So x is the left edge, y
        /// is the bottom edge, and width and height are their spans. For example, a widget at (100,
        /// 50) with corners at ±40 across and ±20 up gives x 60, y 30, width 80, height 40.
        /// </summary>
        private Rect GetWidgetRect(UIWidget widget)
        {
            Vector3 position = widget.gameObject.transform.position;
            position = widget.root.transform.InverseTransformPoint(position);
            return new Rect { x = position.x + widget.localCorners[1].x, y = position.y + widget.localCorners[3].y, width = widget.localCorners[3].x - widget.localCorners[1].x, height = widget.localCorners[1].y - widget.localCorners[3].y };
        }

        public void EnableTutorialBox(UIWidget widget, Arrow arrowPosition = Arrow.Top)
        {
            this.EnableTutorialBox(this.GetWidgetRect(widget), arrowPosition);
        }

        public void EnableTutorialBox(Rect rect, Arrow arrowPosition)
        {
            // With fewer than four sprites the call does nothing at all, and the arrow is not
            // shown either.
            if (this.stencilTexture.Length < stencilArrayMax)
            {

            }
            else
            {
                UIRoot root = NGUITools.FindInParents<UIRoot>(base.gameObject);
                // The side pieces are 1920 wide and as tall as the root, centred vertically. With
                // x 60, width 80 and activeHeight 1080, the left piece spans -1860 to 60 and the
                // right piece spans 139 to 2059, overlapping the box by one unit.
                this.stencilTexture[0].SetRect(rect.x - 1920f, -root.activeHeight / 2, 1920f, (float)root.activeHeight);
                this.stencilTexture[1].SetRect((rect.x + rect.width) - 1f, -root.activeHeight / 2, 1920f, (float)root.activeHeight);
                // The lower and upper pieces cover only the rectangle's width. With y 30 and
                // height 40, they span -1050 to 30 and 70 to 1150.
                this.stencilTexture[2].SetRect(rect.x, rect.y - root.activeHeight, rect.width, (float)root.activeHeight);
                this.stencilTexture[3].SetRect(rect.x, rect.y + rect.height, rect.width, (float)root.activeHeight);

                foreach (UISprite sprite in this.stencilTexture)
                {
                    sprite.gameObject.SetActive(true);
                    BoxCollider component = sprite.gameObject.GetComponent<BoxCollider>();
                    if (component != null)
                    {
                        // The collider is given the sprite's new size; its centre is left
                        // unchanged.
                        component.size = new Vector3(sprite.width, sprite.height, 1f);
                    }
                }

                // Top puts the arrow at the midpoint of the top edge with no rotation. Left puts
                // it at the midpoint of the left edge, rotated 90 degrees. Right and Bottom keep
                // the arrow's previous placement but still show it.
                switch (arrowPosition)
                {
                    case Arrow.Top:
                        this.arrowObject.transform.localPosition = new Vector3(rect.x + (rect.width / 2f), rect.y + rect.height);
                        this.arrowObject.transform.localRotation = new Quaternion { eulerAngles = new Vector3(0f, 0f, 0f) };
                        break;

                    case Arrow.Left:
                        this.arrowObject.transform.localPosition = new Vector3(rect.x, rect.y + (rect.height / 2f));
                        this.arrowObject.transform.localRotation = new Quaternion { eulerAngles = new Vector3(0f, 0f, 90f) };
                        break;

                    case Arrow.Right:
                        break;

                    case Arrow.Bottom:
                        break;
                }

                this.arrowObject.SetActive(true);
            }
        }

        public void DisableTutorialBox()
        {
            // Null entries are skipped here, while EnableTutorialBox assumes all four exist.
            foreach (UISprite sprite in this.stencilTexture)
            {
                if (sprite != null)
                {
                    sprite.gameObject.SetActive(false);
                }
            }
            this.arrowObject.gameObject.SetActive(false);
        }
    }
}

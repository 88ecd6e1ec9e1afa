/*
 * Shows a horizontal, page-snapping list of item renderers inside a ScrollRect, built from an
 * array of data objects. SetContent kills pending tweens and snap coroutines and replaces the
 * renderer instances. It also flags a layout rebuild, which Update performs on the next frame
 * before recomputing the page width. Dragging clears the selection. When the drag ends, a
 * coroutine waits for the scroll velocity to drop, picks the item nearest the centre and tweens
 * the content to centre it. Each renderer scales its content by its distance from the centre, and
 * a click on its button routes back through its data's List reference to SelectItem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

namespace UI
{
    /// <summary>
    /// The three generic types name each other, so a list, its renderers and their data are bound
    /// to one concrete set, and a renderer can cast itself to ItemRenderer.
    /// </summary>
    public abstract class ScrollList<ItemRenderer, ItemRendererData> : MonoBehaviour, IBeginDragHandler, IEndDragHandler
        where ItemRenderer : ScrollListItemRenderer<ItemRendererData, ItemRenderer>
        where ItemRendererData : ScrollListItemRendererData<ItemRenderer, ItemRendererData>
    {
        [SerializeField]
        private ItemRenderer _itemRendererPrefab = null;
        /// <summary>
        /// A drag-end snap waits until the absolute horizontal velocity is at or below this value.
        /// </summary>
        [SerializeField]
        private float _maxVelocityForSnapping = 0;
        /// <summary>
        /// Tween length for animated selections; unanimated ones pass 0 instead.
        /// </summary>
        [SerializeField]
        private float _snapDuration = 0;

        private ScrollRect _scrollRect;

        private List<ItemRenderer> _itemRenderers;

        /// <summary>
        /// Distance between the centres of two neighbouring items: the item width plus the layout
        /// spacing.
        /// </summary>
        private float _pageWidth;

        /// <summary>
        /// Set by DisplayRenderers so that the layout rebuild and page-width recomputation run
        /// once, in the next Update.
        /// </summary>
        private bool _requestRebuild;

        /// <summary>
        /// Tag shared by every tween this list or a subclass starts, so DOTween.Kill(TweensId)
        /// stops only this instance's animations.
        /// </summary>
        protected string TweensId { get; private set; }
        protected ItemRenderer SelectedItem { get; private set; }
        

        protected void Awake()
        {
            TweensId = "List.TweensId." + gameObject.GetInstanceID();
            _scrollRect = GetComponent<ScrollRect>();
            _itemRenderers = new List<ItemRenderer>();
            // Needs _scrollRect assigned above, since it reads the content's layout group.
            ComputePageWidth();
        }

        public void SetContent(ItemRendererData[] itemsData)
        {
            // Stopping the coroutines cancels a pending snap, which would otherwise select a
            // renderer from the old content.
            DOTween.Kill(TweensId);
            StopAllCoroutines();
            RemoveRenderers();
            DisplayRenderers(itemsData);
        }

        private void DisplayRenderers(ItemRendererData[] itemsData)
        {
            foreach (ItemRendererData itemData in itemsData)
            {
                // Parented under the scroll content so that its HorizontalLayoutGroup positions
                // the new item.
                ItemRenderer itemRenderer = Instantiate(_itemRendererPrefab, _scrollRect.content);
                itemRenderer.SetData(itemData);
                _itemRenderers.Add(itemRenderer);
            }

            _requestRebuild = true;
        }

        private void RemoveRenderers()
        {
            foreach (ItemRenderer itemRenderer in _itemRenderers)
            {
                // Destroy takes effect at the end of the frame, but the list is cleared at once,
                // so lookups only see the new renderers.
                Destroy(itemRenderer.gameObject);
            }
            _itemRenderers.Clear();
        }

        private void ComputePageWidth()
        {
            HorizontalLayoutGroup hLayout = _scrollRect.content.GetComponent<HorizontalLayoutGroup>();

            RectTransform canvasRect = GetComponentInParent<Canvas>().GetComponent<RectTransform>();

            float itemWidth = _itemRendererPrefab.gameObject.GetComponent<RectTransform>().sizeDelta.x;
            // Half the space left beside one item. For example, a canvas width of 1080 and an item
            // width of 400 give 340 on each side, so the first and last items can sit in the
            // centre.
            int padding = (int)((canvasRect.sizeDelta.x - itemWidth) / 2);
            
            hLayout.padding.left = hLayout.padding.right = padding;

            // With a spacing of 20, the example above gives a page width of 420.
            _pageWidth = itemWidth + hLayout.spacing;
        }

        private void Update()
        {
            if (_requestRebuild)
            {
                // Forces the layout group to place the newly added children now, rather than
                // waiting for Unity's own layout pass.
                LayoutRebuilder.ForceRebuildLayoutImmediate(_scrollRect.content);
                ComputePageWidth();
                _requestRebuild = false;
            }
        }

        public void SelectItem(ItemRendererData itemData, bool animated)
        {
            foreach(ItemRenderer itemRenderer in _itemRenderers)
            {
                // Data objects are compared by reference. If no renderer holds itemData, nothing
                // is selected and OnItemSelected is not called.
                if (itemData == itemRenderer.Data)
                {
                    SelectItem(itemRenderer, animated);
                    return;
                }
            }
        }

        public void SelectItem(ItemRenderer item, bool animated)
        {
            // Re-selecting the current item does nothing, so OnItemSelected fires only on a
            // change.
            if (item == SelectedItem)
            {
                return;
            }

            SelectedItem = item;

            // A null item clears the selection without moving the content.
            if (item != null)
            {
                ScrollToItem(item, (animated) ? _snapDuration : 0);
            }

            // Runs when the selection is cleared too, so subclasses must handle a null
            // SelectedItem.
            OnItemSelected();
        }

        protected abstract void OnItemSelected();

        private void StopAnimations()
        {
            DOTween.Kill(TweensId);
            StopAllCoroutines();
        }

        public void OnBeginDrag(PointerEventData data)
        {
            StopAnimations();
            // Clears the selection when a drag starts. The cast picks the renderer overload, since
            // a bare null would match both overloads.
            SelectItem((ItemRenderer)null, false);
        }

        public void OnEndDrag(PointerEventData data)
        {
            StartCoroutine(SnapToClosestPageWhenVelocityIsLowEnough());
        }

        private IEnumerator SnapToClosestPageWhenVelocityIsLowEnough()
        {
            // Checked once per frame. If the threshold is never reached, the coroutine keeps
            // waiting until a new drag or SetContent stops it.
            while (Mathf.Abs(_scrollRect.velocity.x) > _maxVelocityForSnapping)
            {
                yield return null;
            }

            ItemRenderer closestItem = GetClosestItem(_scrollRect.content.localPosition.x);
            SelectItem(closestItem, true);
        }

        private ItemRenderer GetClosestItem(float contentX)
        {
            // Content x is 0 when the middle of the row is centred. Negating it and adding half
            // the span turns it into a distance from the first item. For example, with 5 items and
            // a page of 420, x = -420 gives 420 + 840 = 1260, and 1260 / 420 is index 3, clamped
            // to the valid range.
            float totalWidth = (_itemRenderers.Count - 1) * _pageWidth;
            contentX *= -1;
            contentX += totalWidth / 2;
            int itemIndex = Mathf.Clamp(Mathf.RoundToInt(contentX / _pageWidth), 0, _itemRenderers.Count - 1);

            return _itemRenderers[itemIndex];
        }

        private void ScrollToItem(ItemRenderer itemRenderer, float duration)
        {
            // The index is taken relative to the middle. For example, item 3 of 5 gives 3 - 2 = 1
            // and an offset of -420 with a page of 420, which GetClosestItem maps back to 3.
            int itemIndex = _itemRenderers.IndexOf(itemRenderer) - (int)(_itemRenderers.Count / 2.0f);
            float offset = -itemIndex * _pageWidth;
            
            // With an even count the middle falls between two items, so the offset shifts by half
            // a page. For example, item 1 of 4 gives -(1 - 2) * 420 - 210 = 210.
            if (_itemRenderers.Count % 2 == 0)
            {
                offset -= _pageWidth / 2.0f;
            }

            // Zeroing the velocity keeps the ScrollRect's inertia from moving the content while
            // the tween runs.
            _scrollRect.velocity = Vector2.zero;
            // Tagged with TweensId so that a drag or new content can kill it.
            _scrollRect.content.DOLocalMoveX(offset, duration).SetId(TweensId);
        }
    }

    /// <summary>
    /// Base for one list entry: it holds its data, hooks its button to select itself, and each
    /// frame scales MainContent by how close it is to the list's centre.
    /// </summary>
    public abstract class ScrollListItemRenderer<ItemRendererData, ItemRenderer> : MonoBehaviour
        where ItemRendererData : ScrollListItemRendererData<ItemRenderer, ItemRendererData>
        where ItemRenderer : ScrollListItemRenderer<ItemRendererData, ItemRenderer>
    {
        private static readonly float MaxScale = 1.2f;
        private static readonly float MinScale = 1f;
        /// <summary>
        /// Distance in local units over which the scale falls from MaxScale to MinScale.
        /// </summary>
        private static readonly float ScaleDistance = 50;

        [SerializeField]
        protected RectTransform MainContent = null;

        public ItemRendererData Data { get; private set; }

        protected void Awake()
        {
            // GetComponentInChildren also checks this object. An item without a button cannot be
            // clicked but still scales.
            Button button = GetComponentInChildren<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnClick);
            }
        }

        public void SetData(ItemRendererData data)
        {
            // Data has to be set before any click, since OnClick reaches the list through it.
            Data = data;
            UpdateRenderer();
        }

        protected abstract void UpdateRenderer();

        protected void Update()
        {
            // The distance between the item's local x and the negated content x, capped at
            // ScaleDistance. The item is at full scale when the two match.
            float positionDifference = Mathf.Clamp(Mathf.Abs(-transform.parent.localPosition.x - transform.localPosition.x), 0, ScaleDistance);
            // Linear from 1.2 at the centre down to 1 at a distance of 50 or more. For example, a
            // distance of 25 gives 0.5 * 0.2 + 1 = 1.1.
            float scale = ((1 - (positionDifference / ScaleDistance)) * (MaxScale - MinScale)) + MinScale;
            MainContent.transform.localScale = new Vector3(scale, scale, 1);
        }

        private void OnClick()
        {
            // The cast holds because the generic constraints make each concrete renderer its own
            // ItemRenderer type.
            Data.List.SelectItem((ItemRenderer)this, true);
        }
    }

    /// <summary>
    /// Base for item data. The list reference lets a renderer route its click back to the list that
    /// owns it.
    /// </summary>
    public abstract class ScrollListItemRendererData<ItemRenderer, ItemRendererData>
        where ItemRenderer : ScrollListItemRenderer<ItemRendererData, ItemRenderer>
        where ItemRendererData : ScrollListItemRendererData<ItemRenderer, ItemRendererData>
    {
        protected ScrollListItemRendererData(ScrollList<ItemRenderer, ItemRendererData> list)
        {
            List = list;
        }

        public ScrollList<ItemRenderer, ItemRendererData> List { get; private set; }
    }
}

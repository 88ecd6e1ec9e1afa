/*
 * Tiles copies of one sprite item across an orthographic camera's view and shifts them by a
 * multiple of a followed transform's X motion. Each Update recomputes the view's edges, moves
 * every tile, deactivates tiles fully outside the view into a pool, then fills gaps at the right
 * and left ends from the pool or by cloning the template. The active list is kept ordered left to
 * right, so only its two ends are ever checked.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Misc
{
    public class Parallax : MonoBehaviour
    {
        /// <summary>
        /// Template tile; it is also the first active tile, and its parent and Y position are
        /// reused for every placed tile.
        /// </summary>
        [SerializeField] private GameObject _item;
        [SerializeField] private Transform _follow;
        /// <summary>
        /// Multiplier on the followed X motion; a positive value moves tiles the opposite way.
        /// </summary>
        [SerializeField] private float _speed;

        private Camera _camera;
        /// <summary>
        /// Read once in Awake; turns orthographic size into half the view width.
        /// </summary>
        private float _screenRatio;

        private float _cameraLeft;
        private float _cameraRight;

        private float _itemHalfWidth;
        /// <summary>
        /// Distance from the item's position to its bounds centre, so off-centre pivots still tile
        /// edge to edge.
        /// </summary>
        private float _itemPivotX;

        private Vector3 _followPreviousPosition;

        /// <summary>
        /// Active tiles, ordered left to right.
        /// </summary>
        private List<GameObject> _items;
        private List<GameObject> _itemsPool;
        
        private void Awake()
        {
            _camera = Camera.main;
            _screenRatio = Screen.width * 1f / (Screen.height * 1f);

            _items = new List<GameObject>();
            _items.Add(_item);

            _itemsPool = new List<GameObject>();
            
            ComputeItemSize();

            _followPreviousPosition = _follow.transform.position;
        }

        private void ComputeItemSize()
        {
            // GetComponentsInChildren also returns the item's own renderer, so it is listed twice;
            // the union is unchanged. At least one renderer is needed or renderers[0] throws.
            List<SpriteRenderer> renderers = new List<SpriteRenderer>(_item.GetComponents<SpriteRenderer>());
            renderers.AddRange(_item.GetComponentsInChildren<SpriteRenderer>());

            Bounds bounds = renderers[0].bounds;
            for (int i = 1; i < renderers.Count; i++)
            {
                bounds.Encapsulate(renderers[i].bounds);
            }
            
            // E.g. bounds centred at x 3 and 4 wide for an item at x 2 give pivot 1 and half-width
            // 2.
            _itemPivotX = bounds.center.x - _item.transform.position.x;
            _itemHalfWidth = bounds.size.x / 2;
        }

        private void Update()
        {
            UpdateCameraBounds();

            MoveItems();

            PoolUselessItems();
            AddNeededItemsAtRight();
            AddNeededItemsAtLeft();
        }

        private void UpdateCameraBounds()
        {
            // Half the view width is size times aspect, e.g. size 5 at 16:9 gives about 8.89 each
            // side.
            _cameraLeft = _camera.transform.position.x - _camera.orthographicSize * _screenRatio;
            _cameraRight = _cameraLeft + (_camera.orthographicSize * _screenRatio * 2);
        }

        private void MoveItems()
        {
            // Read before storing the new position, e.g. follow moving from 0 to 2 at speed 0.5
            // gives offset -1.
            float offset = (_followPreviousPosition.x - _follow.transform.position.x) * _speed;

            _followPreviousPosition = _follow.transform.position;
            
            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].transform.position =
                    new Vector2(_items[i].transform.position.x + offset, _items[i].transform.position.y);
            }
        }
        
        private void PoolUselessItems()
        {
            GameObject item;
            // Pools tiles whose right edge is left of the view, stopping at the first visible one
            // since the list is ordered.
            while (_items.Count > 0)
            {
                item = _items[0];
                if (GetItemRightBorder(item) < _cameraLeft)
                {
                    _itemsPool.Add(item);
                    item.SetActive(false);
                    _items.RemoveAt(0);
                }
                else
                {
                    break;
                }
            }
            
            // Same from the back for tiles whose left edge is past the view's right edge.
            while (_items.Count > 0)
            {
                item = _items[_items.Count - 1];
                if (GetItemLeftBorder(item) > _cameraRight)
                {
                    _itemsPool.Add(item);
                    item.SetActive(false);
                    _items.RemoveAt(_items.Count - 1);
                }
                else
                {
                    break;
                }
            }
        }

        private float GetItemRightBorder(GameObject item)
        {
            return item.transform.position.x + _itemPivotX + _itemHalfWidth;
        }

        private float GetItemLeftBorder(GameObject item)
        {
            return item.transform.position.x + _itemPivotX - _itemHalfWidth;
        }
		
        private void AddNeededItemsAtRight()
        {
            // A leap wider than the view pools every tile; one is laid again from the view's left
            // border.
            if (_items.Count == 0)
            {
                // Left edge lands on the view's left border: border plus half-width minus pivot
                // gives the position.
                AddTerrainAt(_cameraLeft + _itemHalfWidth - _itemPivotX, false);
            }

            // The list holds at least one tile here, since the block above adds one when it was
            // empty.
            GameObject item = _items[_items.Count - 1];

            if (GetItemRightBorder(item) < _cameraRight)
            {
                // New left edge meets this right edge, e.g. right edge 4, half-width 2, pivot 1
                // gives position 5.
                AddTerrainAt(GetItemRightBorder(item) + _itemHalfWidth - _itemPivotX, false);
                // Repeats until the last tile reaches past the view's right edge.
                AddNeededItemsAtRight();
            }
        }

        private void AddNeededItemsAtLeft()
        {
            // Runs after the right fill, which leaves the list non-empty.
            GameObject item = _items[0];

            if (GetItemLeftBorder(item) > _cameraLeft)
            {
                // E.g. left edge 4, half-width 2, pivot 1 gives position 1, whose right edge is 1
                // + 1 + 2 = 4.
                AddTerrainAt(GetItemLeftBorder(item) - _itemHalfWidth - _itemPivotX, true);
                AddNeededItemsAtLeft();
            }
        }

        private void AddTerrainAt(float posX, bool insertInsteadOfAdd)
        {
            GameObject newItem;
            
            Vector2 pos = new Vector2(posX, _item.transform.position.y);
            
            // Pooled tiles are reused before any clone is made.
            if (_itemsPool.Count == 0)
            {
                newItem = Instantiate(_item, pos, Quaternion.identity, _item.transform.parent);
            }
            else
            {
                newItem = _itemsPool[0];
                _itemsPool.RemoveAt(0);
                
                newItem.SetActive(true);
                newItem.transform.position = pos;
            }

            // Left-side tiles go to the front to keep the list ordered.
            if (insertInsteadOfAdd)
            {
                _items.Insert(0, newItem);
            }
            else
            {
                _items.Add(newItem);
            }
        }
    }
}

/*
 * Lays numbered child objects along a spline as a scrollable list and snaps one of them to the
 * fixed spline time snapPivot. Item i sits at spline time scrollPivot + i * blank, clamped at 0.
 * Drags shift scrollPivot, and once ScrollInit has run, Update re-places the cached list every
 * frame. Releasing a drag calls Snap, which picks an item, sets selectedIndex, calls onSelect, and
 * then either jumps there or starts a coroutine that moves scrollPivot gradually. Add clones the
 * hidden template under this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SplineScroll : MonoBehaviour
{
    public GameObject scrollRoot;
    public SplineController splineController;
    public SplineInterpolator splineInterp;
    public float scrollPivot = 0f;
    public float snapPivot = 0f;
    public float blank = 1f;
    public GameObject perkPrefab;
    public float ratio = 10.0f;
    public bool interpolation = true;
    public float interpolationSpeed = 10f;

    [HideInInspector]
    public int selectedIndex = -1;
    public MAFIA.VoidInt onSelect;

    bool Initialized = false;

    Transform[] _scrollList;
    float interpScrollPivot = 0.0f;


    void Awake()
    {
        // The template stays a hidden child, so clones made by Add also start inactive.
        perkPrefab.SetActive(false);
    }

    /// <summary>
    /// Returns this object's children except the template, ordered by their names read as integers,
    /// or null when scrollRoot is unset. A child name that isn't an integer makes Convert.ToInt32
    /// throw.
    /// </summary>
    Transform[] _GetScrollList()
    {
        if (scrollRoot != null)
        {
            int childCount = transform.childCount;
            List<Transform> _list = new List<Transform>();
            for (int i = 0; i < childCount; i++)
            {
                if (perkPrefab.transform == transform.GetChild(i))
                    continue;
                _list.Add(transform.GetChild(i));
            }
            _list.Sort(delegate (Transform a, Transform b)
            {
                return System.Convert.ToInt32(a.name).CompareTo(System.Convert.ToInt32(b.name));
            });
            return _list.ToArray();
        }
        return null;
    }

    void OnDrawGizmos()
    {
        Transform[] list = _GetScrollList();

        if (list.Length > 0)
        {
            for (int i = 0; i < list.Length; i++)
            {
                float pos = scrollPivot + i * blank;
                if (pos < 0f)
                    pos = 0f;
                list[i].position = splineInterp.GetHermiteAtTimeNoEase(pos);
            }

            Vector3 pivot = splineInterp.GetHermiteAtTimeNoEase(snapPivot);
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(pivot, 0.15f);
        }
    }

    void Update()
    {
        if (!Initialized)
            return;

        for (int i = 0; i < _scrollList.Length; i++)
        {
            if (_scrollList[i] == null)
                continue;
            float pos = scrollPivot + i * blank;
            if (pos < 0f)
                pos = 0f;
            _scrollList[i].position = splineInterp.GetHermiteAtTimeNoEase(pos);
        }
    }

    /// <summary>
    /// The pivot and the cached list must exist before Update runs. Children added later are not
    /// moved by Update until ScrollInit runs again.
    /// </summary>
    public void ScrollInit(int index)
    {
        Initialized = true;
        scrollPivot = GetPosition(index);
        _scrollList = _GetScrollList();
        splineController.InitSpline();
        Snap();
    }

    /// <summary>
    /// Gives the scrollPivot that puts item idx exactly on snapPivot. With snapPivot 2 and blank 1,
    /// index 3 gives -1, and -1 + 3 * 1 = 2.
    /// </summary>
    float GetPosition(int idx)
    {
        return (snapPivot - idx * blank);
    }

    [ContextMenu("Snap")]
    public void Snap()
    {
        if (!gameObject.activeInHierarchy)
            return;
        Transform[] list = _GetScrollList();

        int curIndex = -1;

        float minDist = float.MaxValue;
        // An item within half a unit of snapPivot is taken at once; otherwise the closest item
        // wins. An empty list leaves curIndex at -1, so nothing is selected.
        for (int i = 0; i < list.Length; i++)
        {
            float pos = scrollPivot + i * blank;
            if (pos >= snapPivot - 0.5f && pos <= snapPivot + 0.5f)
            {
                curIndex = i;
                break;
            }
            if (minDist > Mathf.Abs(pos - snapPivot))
            {
                curIndex = i;
                minDist = Mathf.Abs(pos - snapPivot);
            }
        }

        if (curIndex != -1)
        {
            if (interpolation)
            {
                interpScrollPivot = GetPosition(curIndex);
                StartCoroutine(SnapInterpolation());
            }
            else
            {

                scrollPivot = GetPosition(curIndex);

                for (int i = 0; i < list.Length; i++)
                {
                    float pos = snapPivot + (i - curIndex) * blank;
                    if (pos < 0f)
                        pos = 0f;
                    list[i].position = splineInterp.GetHermiteAtTimeNoEase(pos);
                }
            }

            // Selection and onSelect fire right away, before an interpolated move finishes.
            selectedIndex = curIndex;

            if (onSelect != null)
                onSelect(selectedIndex);
        }

    }

    /// <summary>
    /// Steps scrollPivot toward interpScrollPivot by interpolationSpeed units per second and clamps
    /// any overshoot, so the loop ends on exact equality. Every Snap starts another copy, and all
    /// running copies chase the same shared target.
    /// </summary>
    public IEnumerator SnapInterpolation()
    {
        while (interpScrollPivot != scrollPivot)
        {
            if (interpScrollPivot > scrollPivot)
            {
                scrollPivot += Time.deltaTime * interpolationSpeed;
                if (interpScrollPivot < scrollPivot)
                {
                    scrollPivot = interpScrollPivot;
                }
            }
            else if (interpScrollPivot < scrollPivot)
            {
                scrollPivot -= Time.deltaTime * interpolationSpeed;
                if (interpScrollPivot > scrollPivot)
                {
                    scrollPivot = interpScrollPivot;
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void OnDrag(Vector2 delta)
    {
        // With ratio 10, a 50-pixel upward drag lowers scrollPivot by 5, which moves every item 5
        // units back along the spline.
        scrollPivot -= delta.y / ratio;
    }

    public void OnDragEnd()
    {
        Snap();
    }

    public GameObject Add()
    {
        GameObject perk = GameObject.Instantiate(perkPrefab);
        perk.transform.parent = transform;
        PluginUtil.InitLocalTransform(perk.transform);

        return perk;
    }
}

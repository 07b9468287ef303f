/*
 * Fills an NGUI UIGrid with GridCellBase clones made from cellPrefab, one per data item, and
 * tracks them in cellList. The cellPrefab template stays hidden as a child of the grid and is left
 * out of layout. Layout runs right away when repositionImmediately is set; otherwise it waits for
 * the next LateUpdate, so several changes in one frame cause a single layout. UpdateCells reuses
 * existing cells when there are enough, and rebuilds all of them when there are not. When the
 * object is enabled, the owning panel and scroll view are reset after a short delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[RequireComponent(typeof(UIGrid))]
public class GridBase : MonoBehaviour
{
	public bool							childObjectIndexName = false;
	public bool							repositionImmediately = false;
	public bool							stopResetPositionOnEnable = false;
	public GridCellBase					cellPrefab;
	[HideInInspector]
	public List<GridCellBase>			cellList = new List<GridCellBase>();
	protected UIGrid					grid;
	protected UIScrollView				scrollView;
	protected AutoAlignScrollView		alignScrollView;
	UIPanel	_panel;
	public UIPanel Panel
	{
		get
		{
			if (_panel == null) _panel = NGUITools.FindInParents<UIPanel>(gameObject);
			return _panel;
		}
	}

	public float CellWidth
	{
		get
		{
			if (null == grid)
				return 0f;

			return grid.cellWidth;
		}
	}

	public float CellHeight
	{
		get
		{
			if (null == grid)
				return 0f;

			return grid.cellHeight;
		}
	}

	/// <summary>
	/// Set by Reposition when layout is deferred, and cleared by _Reposition.
	/// </summary>
	bool								bReposition;
	bool								loaded;

	public virtual void ProcessGridBaseEvent(GridCellBase cell, GridBaseEvent gridEvent)
	{

	}

	void LateUpdate()
	{
		if (grid == null)
		{
			MafiaDebug.Debug.LogErrorFormat("grid is null : {0}", gameObject.name);
			return;
		}

		if (cellPrefab == null)
		{
			MafiaDebug.Debug.LogErrorFormat("cellPrefab is null : {0}", gameObject.name);
			return;
		}

		if (bReposition)
		{
			_Reposition();
		}
	}

	/// <summary>
	/// The loaded flag makes this safe to call more than once. AddCells calls it because it can run
	/// before Awake, which Unity does not call while the object is inactive.
	/// </summary>
	void InitGrid()
	{
		if (loaded)
			return;

		grid				= GetComponent<UIGrid>();
		if (cellPrefab != null)
			cellPrefab.gameObject.SetActive(false);
		scrollView          = NGUITools.FindInParents<UIScrollView>(gameObject);
		alignScrollView     = NGUITools.FindInParents<AutoAlignScrollView>(gameObject);
		loaded				= true;
	}

	public virtual void Awake()
	{
		InitGrid();
	}

    /// <summary>
    /// The clone is activated before it is parented, and InitTransform then restores the local
    /// position, scale and rotation it had when its Awake ran.
    /// </summary>
    protected GridCellBase CreateObject()
    {
        var clone = Object.Instantiate<GridCellBase>(cellPrefab);
        clone.grid = this;
        clone.gameObject.SetActive(true);
        grid.AddChild(clone.transform);
        clone.InitTransform();
        
        // For example, a prefab named "Cell" with three cells already in the list gives "Cell3".
        if (childObjectIndexName)
            clone.name = string.Format ("{0}{1}", cellPrefab.name, cellList.Count);

        return clone;
    }
    
	protected virtual void AddObject(object o)
	{
        var cell = this.CreateObject();
		cell.SetCell(o);
		cellList.Add(cell);
	}

	/// <summary>
	/// Creates count hidden cells without data, replacing any existing cells. UpdateCells can then
	/// show them in place. For example, Reserve(5) followed by UpdateCells with 3 items shows three
	/// cells and hides two.
	/// </summary>
	public void Reserve(int count)
	{
		if (cellList.Count != 0)
			ClearChilds();

		for (int i = 0; i < count; ++i)
		{
			GridCellBase clone = CreateObject();
			clone.gameObject.SetActive(false);
			cellList.Add(clone);
		}
	}

	public void AddCells<T>(List<T> datas)
	{
		AddCells(datas.ToArray());
	}

	public void AddCells<T>(T[] datas)
	{
		InitGrid();
		for (int i = 0; i < datas.Length; ++i)
		{
			AddObject(datas[i]);
		}

		Reposition();
	}

	public void ClearChilds()
	{
		// The template is skipped so it survives. Each destroyed child is hidden first because
		// Destroy takes effect only at the end of the frame.
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t == cellPrefab.transform)
				continue;

			t.gameObject.SetActive(false);
			Destroy(t.gameObject);
		}

		Reposition();

		cellList.Clear();
	}

	public void UpdateCells<T>(List<T> datas)
	{
		UpdateCells(datas.ToArray());
	}

	public void UpdateCells<T>(T[] datas)
	{
		// With more items than cells, everything is rebuilt. For example, 7 items against 5
		// reserved cells clears all five and creates seven. Otherwise the spare cells are hidden
		// rather than destroyed, so a later, longer list can reuse them.
		if (datas.Length > cellList.Count)
		{
			ClearChilds();
			AddCells(datas);
		}
		else
		{
			for (int i = 0; i < cellList.Count; ++i)
			{
				if (datas.Length <= i)
				{
					cellList[i].gameObject.SetActive(false);
				}
				else
				{
					cellList[i].gameObject.SetActive(true);
					cellList[i].SetCell(datas[i]);
				}
			}
		}

		grid.Reposition();
	}

	/// <summary>
	/// Shows cells one per frame, laying out the grid after each one. It never creates cells, so
	/// items past cellList.Count are not shown.
	/// </summary>
	protected IEnumerator UpdateCellsCoroutine<T>(List<T> datas)
	{
		for (int i = 0; i < cellList.Count; ++i)
			cellList[i].gameObject.SetActive(false);

		for (int i = 0; i < cellList.Count; ++i)
		{
			if (datas.Count > i)
			{
				cellList[i].gameObject.SetActive(true);
				cellList[i].SetCell(datas[i]);
				grid.Reposition();
				yield return null;
			}
			else
			{
				break;
			}
		}

		grid.Reposition();
	}

	void Reposition()
	{
		if (repositionImmediately)
			_Reposition();
		else
			bReposition = true;
	}

	/// <summary>
	/// When the template is still a child of the grid, it is moved to the grid's parent during
	/// layout so that it does not get a slot, and is then put back.
	/// </summary>
	void _Reposition()
	{
		grid.RemoveChild(cellPrefab.transform);
		if (cellPrefab.transform.parent == grid.transform)
		{
			cellPrefab.transform.parent = transform.parent;
			grid.Reposition();
			cellPrefab.transform.parent = grid.transform;
		}
		else
		{
			grid.Reposition();
		}

		bReposition = false;
	}

	public virtual void ResetPosition()
	{
		if (Panel != null)
		{
			Panel.clipOffset = new Vector2(0, 0);
			PluginUtil.InitLocalTransform(Panel.transform);
		}

		if (scrollView != null)
		{
			SpringPanel sp = scrollView.GetComponent<SpringPanel>();
			if (sp != null)
			{
                // The SpringPanel's target is set to the reset position and the spring is
                // disabled, so the panel does not move back to its old target.
                sp.target = Panel.transform.localPosition;
                sp.enabled = false;
            }

			scrollView.ResetPosition();
        }

		if (alignScrollView != null)
		{
			alignScrollView.ResetPosition();
		}
	}

	protected virtual void OnEnable()
	{
		if (!stopResetPositionOnEnable)
		{
			// Invoke finds the method by name, so renaming ResetPosition stops this call without
			// any compile error. The 0.1 second delay gives the grid's layout time to run first.
			Invoke("ResetPosition", 0.1f);
		}
	}

	public void SetCustomSort(Comparison<Transform> sort)
	{
		grid.onCustomSort = sort;
		if (sort == null)
			grid.sorting = UIGrid.Sorting.None;
		else
			grid.sorting = UIGrid.Sorting.Custom;
	}
}

using UnityEngine;

///  - 에디터에서 사용자에 값에 따라 위젯의 크기가 자동으로 변경 
///  - 하위 오브젝트 추가/삭제 대응이 안됨.
[RequireComponent(typeof(UIGrid))]
public class GridWidget : UIWidget
{
	[SerializeField]
	public int minHeight = 0;
	[SerializeField]
	public int minWidth = 0;
	[SerializeField]
	public int marginHeight = 0;
	[SerializeField]
	public int marginWidth = 0;
	
	private UIGrid _grid = null;

	protected override void Awake()
	{
		base.Awake();
		if (null == _grid)
		{
			_grid = this.gameObject.GetComponent<UIGrid>();
			_grid.onReposition += _OnReposition;
		}
	}

	private void _OnReposition()
	{
		// Reset first, so the widget's own size does not feed into the bounds.
		this.width = 0;
		this.height = 0;

		// Grid 기준 위젯 Bounds
		var bounds = NGUIMath.CalculateRelativeWidgetBounds(this.cachedTransform, _grid.transform);

		// bounds 에 의한 크기 + 마진
		this.width = (int)bounds.size.x + marginWidth;
		// For children spanning 200x80 and a 10x10 margin, the size is 210x90 before the minimums
		// apply.
		this.height = (int)bounds.size.y + marginHeight;

		// The minimums are applied after the margins, so they are floors on the total size.
		if (this.height < minHeight) { this.height = minHeight; }
		if (this.width < minWidth) { this.width = minWidth; }
	}
}

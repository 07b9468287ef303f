// Stand-in for NGUI: UIBasicSprite, the common part of sprites and textures (type, flip, fill).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	/// <summary>
	/// NGUI's Type also has Sliced, Tiled and Filled before Advanced, so the values differ.
	/// </summary>
	public enum Type
	{
		Simple,
		Advanced,
	}

	public enum Flip
	{
		Nothing,
		Horizontally,
		Vertically,
	}

	public enum AdvancedType
	{
		Invisible,
		Sliced,
	}

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected Flip mFlip = Flip.Nothing;
	[SerializeField] protected float mFillAmount = 1f;

	public AdvancedType leftType = AdvancedType.Sliced;
	public AdvancedType rightType = AdvancedType.Sliced;

	public Type type
	{
		get { return mType; }
		set { mType = value; }
	}

	public Flip flip
	{
		get { return mFlip; }
		set { mFlip = value; }
	}

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

/*
 * Store and platform-event codes, the device and game language lists, layer and sorting-layer
 * names, localization keys, and item and battle-end enums. Everything is a value or a string
 * constant; nothing here runs.
 */
using UnityEngine;
using System.Security.Cryptography;

namespace MAFIA
{
	public enum UDW_MARKET_CODE
	{
		/// <summary>
		/// Store codes start at 11, leaving 1 to 10 unused after NONE.
		/// </summary>
		NONE = 0,
		APP_STRORE = 11,
		GOOGLE_PLAY_STORE = 12,
		T_STORE = 13,
		OLLEH = 14,
		OZ = 15,
		SAMSUNG = 16,
	}

	public enum PLATFORM_EVENT
	{
		NONE = 0,

		PLATFORM_LOGIN_SUCCESS,
		PLATFORM_LOGIN_FAIL,

		WAS_LOGIN_SUCCESS,
		WAS_LOGIN_FAIL,

		WAS_CREATE_ACCOUNT_SUCCESS,
		WAS_CREATE_ACCOUNT_FAIL,
		
		MAX_COUNT
	}

	/// <summary>
	/// 총기 무기 관련
	/// </summary>
	
	public enum BATTLE_GUN_DEAIL_TYPE
	{
		/// <summary>
		/// GUN_BASE is 0, so a zeroed field reads as GUN_BASE, not as a missing value.
		/// </summary>
		GUN_BASE = 0,
		
		BULLET_GUN,
		MANUAL_ZOOM_GUN,
	}

	// 언어별 스토어 조건 추가를 위한 추가.
	public enum LOCAL_DEVICE_LANGUAGE
	{
		/// <summary>
		/// Two-letter language codes are numbered from 0 in the listed order, which is not
		/// alphabetical: ab is 0, aa is 1, en is 40 and ko is 85. Any stored int depends on this
		/// order, so inserting a member shifts every later value.
		/// </summary>
		ab,
		aa,
		af,
		ak,
		sq,
		am,
		ar,
		an,
		hy,
		/// <summary>
		/// "as" and "is" are C# keywords, so they need the @ prefix. The member names themselves,
		/// and what ToString returns, are plain "as" and "is".
		/// </summary>
		@as,
		av,
		ae,
		ay,
		az,
		bm,
		ba,
		eu,
		be,
		bn,
		bh,
		bi,
		bs,
		br,
		bg,
		my,
		ca,
		ch,
		ce,
		ny,
		zh,
		cv,
		kw,
		co,
		cr,
		hr,
		cs,
		da,
		dv,
		nl,
		dz,
		en,
		eo,
		et,
		ee,
		fo,
		fj,
		fi,
		fr,
		ff,
		gl,
		ka,
		de,
		el,
		gn,
		gu,
		ht,
		hk,
		ha,
		he,
		hz,
		hi,
		ho,
		hu,
		ia,
		id,
		ie,
		ga,
		ig,
		ik,
		io,
		@is,
		it,
		iu,
		ja,
		jv,
		kl,
		kn,
		ks,
		kk,
		km,
		ki,
		rw,
		ky,
		kv,
		kg,
		ko,
		ku,
		kj,
		la,
		lb,
		lg,
		li,
		ln,
		lo,
		lt,
		lu,
		lv,
		gv,
		mk,
		mg,
		ms,
		ml,
		mt,
		mi,
		mr,
		mh,
		mn,
		na,
		nv,
		nd,
		ne,
		ng,
		nb,
		nn,
		no,
		ii,
		nr,
		oc,
		oj,
		cu,
		om,
		or,
		os,
		pa,
		pi,
		fa,
		pl,
		ps,
		pt,
		qu,
		rm,
		rn,
		ro,
		ru,
		sa,
		sc,
		sd,
		se,
		sm,
		sg,
		sr,
		gd,
		sn,
		si,
		sk,
		sl,
		so,
		st,
		es,
		su,
		sw,
		ss,
		sv,
		ta,
		te,
		tg,
		th,
		ti,
		bo,
		tk,
		tl,
		tn,
		to,
		tr,
		ts,
		tt,
		tw,
		ty,
		ug,
		uk,
		ur,
		uz,
		ve,
		vi,
		vo,
		wa,
		cy,
		wo,
		fy,
		xh,
		yi,
		yo,
		za,
		zu,
	}

	public enum LOCAL_MAFIA_LANGUAGE
	{
		/// <summary>
		/// None is -1, so the languages start at 0. COUNT is 9, the number of languages, and can
		/// size an array indexed by them.
		/// </summary>
		None = -1,
		Korean = 0,
		English = 1,
		StandardChinese = 2,
		TraditionalChinese = 3,
		Japanese = 4,
		Thai = 5,
		French = 6,
		German = 7,
		Vietnamese = 8,
		COUNT
	}

	public static class LocalKey
	{
		public const string GunPartsBarrel	= "Label_GunParts_Barrel";
		public const string GunPartsGrip	= "Label_GunParts_Grip";
		public const string GunPartsMagazine= "Label_GunParts_Magazine";
	}

	public static class LAYER
	{
		/// <summary>
		/// Each string is a layer name. LayerMask.NameToLayer gives -1 for any name the project
		/// lacks, and IgnoreRaycast holds Unity's built-in name, which contains a space.
		/// </summary>
		public const string Default = "Default";
		public const string BulletBoard = "BulletBoard";
		public const string ThrowTrail = "ThrowTrail";
		public const string LocalPlayer = "LocalPlayer";
		public const string Hitable = "Hitable";
		public const string Floor = "Floor";
		public const string NGUI = "NGUI";
		public const string Trigger = "Trigger";
		public const string Mother = "Mother";
		public const string LoadingPage = "LoadingPage";
		public const string NGUI3D = "NGUI3D";
		public const string GunStand = "GunStand";
		public const string FocusOut = "FocusOut";
		public const string TouchObject = "TouchObject";
		public const string IgnoreRaycast = "Ignore Raycast";
		
		public const string Friendly = "Friendly";
		public const string Enemy = "Enemy";
		public const string CarStand = "CarStand";
		public const string CharacterStand = "CharacterStand";
		public const string MercenaryStand = "MercenaryStand";
		public const string GlobalProjectorLayer = "GlobalProjectorLayer";
		public const string PhysicsObject = "PhysicsObject";
		public const string SelectTargetLayer = "SelectTargetLayer";
	}

	public static class SORTING_LAYER
	{
		public const string BackParticle = "BackParticle";
		public const string Default = "Default";
		public const string FrontParticle = "FrontParticle";
	}

	public enum GrenadeType
	{
		None,
		/// <summary>
		/// Grenade types use 11 to 14, the same values as Grenade through Molotov in
		/// ConsumableItemType_new, so an int cast carries one to the other.
		/// </summary>
		Grenade = 11,
		Acid = 12,
		FlashBang = 13,
		Molotov = 14,
	}

	public enum ConsumableItemType
	{
		NONE = 0,
		/// <summary>
		/// POTION through STIMPACK take 1 to 3, matching their values in ConsumableItemType_new.
		/// </summary>
		POTION,
		REPAIRKIT,
		STIMPACK
	};

	public enum ConsumableItemActionType_new
	{
		NONE = 0,
		/// <summary>
		/// MAXCOUNT is 3, one past THROW_TYPE.
		/// </summary>
		USE_TYPE,
		THROW_TYPE,
		MAXCOUNT,
	}

	public enum ConsumableItemType_new
	{
		None = 0,
		POTION = 1,
		REPAIRKIT = 2,
		STIMPACK = 3,
		Grenade = 11,
		Acid = 12,
		FlashBang = 13,
		Molotov = 14,
	}

	public enum BATTLE_END_TYPE
	{
		NONE = 0,

		WIN,
		LOSE,
		DRAW,
		RUNAWAY,
		DISCONNECT_DELAY,

		MAX_COUNT
	}
	
	public enum HittedTargetType
{
	NONE = 0,
	SHOOTER = 1,
	CAR = 2,
	PLAYER = 3,

	MAX_COUNT
}
}

using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Each stage theme is followed by its boss variant, so the declaration order pairs them.
/// </summary>
public enum MainState {
	OCEAN,
	OCEAN_BOSS,
	JUNGLE,
	JUNGLE_BOSS,
	SPACE,
	SPACE_BOSS,
	NORMAL,
	NORMAL_BOSS,
};


/// <summary>
/// 배경 이미지 세부 정보
/// </summary>
public struct BgPartInfo
{
	/// <summary>
	/// 배경 이미지 id
	/// (렌더링에 사용되는 메인 이미지)
	/// "bg_(이미지명)"
	/// (ex. "bg_lower")
	/// </summary>
	public string img_id;

	/// <summary>
	/// 배경 이미지 sub id
	/// (특정 이벤트에 사용되며, 아크릴 판을 통과해서 보이는 이미지)
	/// "bg_(이미지명)"
	/// (ex. "bg_lower")
	/// </summary>
	public string img_sub_id;

	/// <summary>
	/// 이미지위에 장식할 오브젝트 리스트
	/// 오브젝트에 대한 상세 정보는 게임 로직에 따라 정의되어 있다.
	/// </summary>
	public List<object> objects;
}

/// <summary>
/// 스테이지 배경 정보
/// </summary>
public struct StageBgInfo
{
	/// <summary>
	/// 스테이지 배경 포지션 정보
	/// </summary>
	public Vector3 pos;

	/// <summary>
	/// 스테이지 배경 색깔 정보
	/// </summary>
	public Color color;

	/// <summary>
	/// 배경 이미지 위치 정보
	/// 0(lower), 1(middle), 2(upper)
	/// </summary>
	public List<BgPartInfo> pattern;
}

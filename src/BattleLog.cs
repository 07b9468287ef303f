/*
 * Holds one battle's tallies: shots, hits, headshots, explosive hits and damage totals. Add merges
 * another log into this one, field by field.
 */
using UnityEngine;

public struct BattleLog  {
	public int battle_result { get; set; } // 배틀결과
	public int fire_count { get; set; } // 사격횟수
	public int hit_count { get; set; } // 적중횟수
	public int headshot_count { get; set; } // 헤드샷 횟수
	public int bomb_hit_count { get; set; } // 폭발물 적중
	public double damage { get; set; } // 사망(본인)
	public double car_damage { get; set; } // 차사망(본인)
	public double bomb_damage { get; set; } // 사망(본인)
	public double bomb_car_damage { get; set; } // 차사망(본인)


	/// <summary>
	/// Sums every field of b into this log. Because BattleLog is a struct, calling Add on a copy
	/// changes only that copy.
	/// </summary>
	public void Add(BattleLog b)
	{
		battle_result += b.battle_result;
		fire_count += b.fire_count;
		hit_count += b.hit_count;
		headshot_count += b.headshot_count;
		bomb_hit_count += b.bomb_hit_count;
		damage += b.damage;
		car_damage += b.car_damage;
		bomb_damage += b.bomb_damage;
		bomb_car_damage += b.bomb_car_damage;
	}
}

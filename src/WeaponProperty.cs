/*
 * Holds one row entry of weapon stats as filled in by WeaponDataParser; all fields are public and
 * can be changed freely.
 */
using UnityEngine;

public class WeaponProperty {

	/// <summary>
	/// The only integer field; WeaponDataParser reads it with int.Parse, so a decimal in the first
	/// field of a line fails.
	/// </summary>
	public int amounts;
	/// <summary>
	/// 弹夹大小
	/// </summary>
	public float magazineSize;
	/// <summary>
	/// 杀伤力
	/// </summary>
	public float damage;

	public float damgeRadius;
	/// <summary>
	/// 武器攻击范围
	/// </summary>
	public float attackRange;
	/// <summary>
	/// 射速
	/// </summary>
	public float rate;
	/// <summary>
	/// 命中率
	/// </summary>
	public float accuracy;
	/// <summary>
	/// 武器可控性
	/// </summary>
	public float controlTime;

	/// <summary>
	/// WeaponDataParser uses this form and sets the fields afterwards.
	/// </summary>
	public WeaponProperty() {
	}

	public WeaponProperty(int _amounts, float _magazineSize, float _damage, float _damgeRadius, float _attackRange, float _rate,
	                      float _accuracy, float _controlTime) {
		this.amounts = _amounts;
		this.magazineSize = _magazineSize;
		this.damage = _damage;
		this.damgeRadius = _damgeRadius;
		this.attackRange = _attackRange;
		this.rate = _rate;
		this.accuracy = _accuracy;
		this.controlTime = _controlTime;
	}

	/// <summary>
	/// Prints all eight fields in declaration order, for logging.
	/// </summary>
	override public string ToString() {
		return "WeaponProperty{" +
			"amounts:" + amounts +
			" | magazineSize:" + magazineSize +
			" | damage:" + damage +
			" | damgeRadius:" + damgeRadius +
			" | attackRange:" + attackRange +
			" | rate:" + rate +
			" | accuracy:" + accuracy +
			" | controlTime:" + controlTime +
			"}";
	}
}

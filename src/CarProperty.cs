/// <summary>
/// The car's values for the highway mode, built by PropertyData from the car type and its
/// upgrade levels.
/// </summary>
public class CarProperty {

	/// <summary>
	/// 耐久度：可承受的碰撞次数
	/// </summary>
	public int H_health;
	/// <summary>
	/// 重量：越重，挂在车上的僵尸摇晃越小
	/// </summary>
	public float H_weight;
	/// <summary>
	/// 车辆对被拖在路障上的僵尸造成的伤害
	/// </summary>
	public int H_damage;
	/// <summary>
	/// 氮气容量
	/// </summary>
	public int speedUpAmounts;

	override public string ToString() {
		return "CarProperty{" +
			"H_health:" + H_health +
			" | H_weight:" + H_weight +
			" | H_damage:" + H_damage +
			" | speedUpAmounts:" + speedUpAmounts +
			"}";
	}
}

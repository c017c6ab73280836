/*
 * Holds one user food contract record, filled either from a server dictionary or directly from
 * values.
 */
using System.Collections;
using util;

public class UserFoodContractData{
	
	public int id;
	public float producedFood;
	public int foodProduceRemainingTime;
	public int contractId;
    public int upgradeRemainingTime;

	public UserFoodContractData(IDictionary data){

		id = Util.OptInt(data, "user_food_contract_id");
		// The amount is read as an integer and widened to float.
		producedFood = Util.OptInt(data, "amount");
		foodProduceRemainingTime = Util.OptInt(data, "remaining_time");
		contractId = Util.OptInt(data, "food_contract_id");
		upgradeRemainingTime = Util.OptInt(data, "upgrade_remaining_time");
	}
	
	/// <summary>
	/// The upgradeRemainingTime field is left at 0 by this constructor.
	/// </summary>
	public UserFoodContractData(int id, float producedFood, int foodProduceRemainingTime, int contractId){
		this.id = id;
		this.producedFood = producedFood;
		this.foodProduceRemainingTime = foodProduceRemainingTime;
		this.contractId = contractId;
	}

}

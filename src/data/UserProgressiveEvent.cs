/*
 * Parses a player's progressive event records. Each UserProgressiveEvent reads its ids and a
 * progress list, and builds one UserProgressiveStep for each entry, tagging every step with the
 * event's user id. Parse errors in either class are logged and leave the object partly filled
 * rather than thrown. UserUnlockedGoodData is a small record with id, type and good id that can be
 * built from values or from a dictionary, and then updated from another record.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UserProgressiveEvent  {
	
	public int progressiveEventId;
	public int userEventId;

	public List<UserProgressiveStep> userProgressiveStepsList = new List<UserProgressiveStep>();
	
	public UserProgressiveEvent(IDictionary userProgressiveEventJson)
	{

		try {
			userEventId = util.Util.OptInt(userProgressiveEventJson, "id"); 
			progressiveEventId = util.Util.OptInt(userProgressiveEventJson, "progressive_event_id"); 

			// The progress list is required; if it is missing, the exception is caught below and
			// the event keeps no steps.
			IList userProgressiveEventSteps = (IList)userProgressiveEventJson ["progress"];
			UserProgressiveStep qn = null;
			for (int j = 0; j < userProgressiveEventSteps.Count; j++) {
				// Each step receives the parent's userEventId, so steps can be traced back to
				// their event.
				qn =  new UserProgressiveStep((IDictionary)userProgressiveEventSteps [j], userEventId);
				userProgressiveStepsList.Add (qn);
			}

		} catch (System.Exception e) {
			Debug.LogError("error in parsing ProgressiveEventsData json :"+e.ToString());
		}
	}
}

public class UserProgressiveStep  {
	public int userEventId;
	public int stepId;
	public int subStepId;
	public int claimed;
	
	/// <summary>
	/// The id argument is stored as userEventId, not read from the step JSON.
	/// </summary>
	public UserProgressiveStep(IDictionary json,int id)
	{
		try {
			userEventId = id;
			stepId =util.Util.OptInt(json, "step_id");
			subStepId = util.Util.OptInt(json, "substep");
			claimed = util.Util.OptInt(json, "claimed");
		} catch (System.Exception e) {
			Debug.LogError("error in parsing ProgressiveEventsData json :"+e.ToString());
		}
	}
}


namespace data {
    public class UserUnlockedGoodData {
		
		public UserUnlockedGoodData() { }

		public UserUnlockedGoodData(string type,int id,int goodId) { 
			Type = type;
		    Id = id;
			GoodId = goodId;
		}

        public UserUnlockedGoodData(IDictionary json) {
            Id = util.Util.OptInt(json, "id");
            Type = util.Util.OptString(json, "type");
            GoodId = util.Util.OptInt(json, "good_id");
        }


        public int Id { get; set; }

        public string Type { get; set; }

        public int GoodId { get; set; }

        /// <summary>
        /// Copies Type and GoodId from the other record but keeps this record's Id.
        /// </summary>
        public void update(UserUnlockedGoodData curData) {
            Type = curData.Type;
            GoodId = curData.GoodId;
        }
    }
}

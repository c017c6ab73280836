/*
 * Holds ten integer body feature values read from a JSON dictionary, each 0 when its key is
 * missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using util;
using manager;
using UnityEngine;

namespace data
{
		public class ShopBirdDataProperties
		{

				/// <summary>
				/// Any parse error is logged and the remaining properties stay 0.
				/// </summary>
				public ShopBirdDataProperties (IDictionary propertiesJSON)
				{
						// The reads run in the listed order, so after a failure the properties
						// above it keep what they read.
						try {
			
								Tail = Util.OptInt (propertiesJSON, "tail", 0);
								Tall = Util.OptInt (propertiesJSON, "tall", 0);
								Long = Util.OptInt (propertiesJSON, "long", 0);
								Mouth = Util.OptInt (propertiesJSON, "mouth", 0);
								Ears = Util.OptInt (propertiesJSON, "ears", 0);
								Eyes = Util.OptInt (propertiesJSON, "eyes", 0);
								Nose = Util.OptInt (propertiesJSON, "nose", 0);
								Curvytail = Util.OptInt (propertiesJSON, "curvytail", 0);
								Hairy = Util.OptInt (propertiesJSON, "hairy", 0);
								Pattern = Util.OptInt (propertiesJSON, "pattern", 0);
								

						} catch (Exception ex) {
								Debug.Log (ex.Message + " " + ex.StackTrace);
						}

				}

				public int Tail { get; private set; }

				public int Tall { get; private set; }

				public int Long { get; private set; }

				public int Mouth { get; private set; }

				public int Ears { get; private set; }

				public int Eyes { get; private set; }

				public int Nose { get; private set; }

				public int Curvytail { get; private set; }

				public int Hairy { get; private set; }

				public int Pattern { get; private set; }

				/// <summary>
				/// These methods are empty, and since the class derives from nothing, Unity does
				/// not call them on its own.
				/// </summary>
				void Start ()
				{
			
				}
		
				void Update ()
				{
			
				}
		}
}

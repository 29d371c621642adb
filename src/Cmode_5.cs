/*
 * Declares a Cmain variant that overrides nothing and keeps all of the base behavior.
 */
using UnityEngine;

public class Cmode_5 : Cmain {

	public Cmode_5(){

	}
}

/*
 * Declares an empty subclass of MovieClipOverlayCameraBehaviour with no members of its own.
 */
using UnityEngine;

public class CselectTeam : MovieClipOverlayCameraBehaviour
{
	
}

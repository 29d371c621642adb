/*
 * An empty class with no members.
 */
using UnityEngine;
using UnityEngine.UI;
public class Cpopup  {
}

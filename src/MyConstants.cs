/*
 * Shared enums; meteor spawners and meteors use Directions for headings.
 */
using UnityEngine;

public class MyConstants {
	public enum ControlScheme{PC_KEYBOARD, TOUCHSCREEN, OTHER};
	public enum Directions{NORTH, EAST, SOUTH, WEST};
}

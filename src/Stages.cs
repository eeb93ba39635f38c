/*
 * The built-in puzzles. Each group name is a folder under Resources/Puzzles/ and each stage name is a
 * puzzle file in it; a stage name is used once in the whole game, as the older versions saved
 * progress by it. Group I is free, the others come with the store's group packs.
 * Group_01_ORIGINAL is the order of Group I in the older versions, whose saved progress
 * iOS_OldVersionConversion moves into the current order.
 */
public static class Stages
{
	public static string[] groupNames = {
		"Group I", "Group II", "Group III", "Group IV", "Group V", "Group VI", "Group VII", "Group VIII", "Group IX", "Group X", "Group XI", "Group XII", "Group XIII", "Group XIV", "Group XV"
	};

	public static string[] Group_01_ORIGINAL = { "puzzle-2", "puzzle-1", "puzzle-3", "puzzle-9", "puzzle-6", "puzzle-5", "puzzle-19", "puzzle-10", "puzzle-4", "puzzle-8", "puzzle-11", "puzzle-12", "puzzle-23", "puzzle-14", "puzzle-15", "puzzle-16", "puzzle-17", "puzzle-18", "puzzle-7", "puzzle-20", "puzzle-21", "puzzle-22", "puzzle-13" };

	public static string[] Group_01 = { "puzzle-1", "puzzle-2", "puzzle-3", "puzzle-4", "puzzle-5", "puzzle-6", "puzzle-7", "puzzle-8", "puzzle-9", "puzzle-10", "puzzle-11", "puzzle-12", "puzzle-13", "puzzle-14", "puzzle-15", "puzzle-16", "puzzle-17", "puzzle-18", "puzzle-19", "puzzle-20", "puzzle-21", "puzzle-22", "puzzle-23" };
	public static string[] Group_02 = { "puzzle-24", "puzzle-25" };
	public static string[] Group_03 = { "puzzle-26", "puzzle-27" };
	public static string[] Group_04 = { "puzzle-28", "puzzle-29" };
	public static string[] Group_05 = { "puzzle-30", "puzzle-31" };
	public static string[] Group_06 = { "puzzle-32", "puzzle-33" };
	public static string[] Group_07 = { "puzzle-34", "puzzle-35" };
	public static string[] Group_08 = { "puzzle-36", "puzzle-37" };
	public static string[] Group_09 = { "puzzle-38", "puzzle-39" };
	public static string[] Group_10 = { "puzzle-40", "puzzle-41" };
	public static string[] Group_11 = { "puzzle-42", "puzzle-43" };
	public static string[] Group_12 = { "puzzle-44", "puzzle-45" };
	public static string[] Group_13 = { "puzzle-46", "puzzle-47" };
	public static string[] Group_14 = { "puzzle-48", "puzzle-49" };
	public static string[] Group_15 = { "puzzle-50", "puzzle-51" };
}

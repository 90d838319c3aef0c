// The cookie cutters S108C2_Touch records as picked, in the order they were picked.
public enum enumSelectedItems_S108_C2
{
	Heart,
	Star,
	Rabbit,
	Fish,
}

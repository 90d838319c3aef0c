// Size of one s201C1_02GiftBox; its names match s201C1_02GiftSelectManager.emGiftBoxSize, which the manager compares by name.
public enum emMyGiftBoxSize
{
	small,
	medium,
	big,
}

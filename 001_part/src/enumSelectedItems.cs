/// <summary>
/// The cutters of Touch2_106C2; each name is also the name of the cookie child that setCookiesObject shows.
/// </summary>
public enum enumSelectedItems
{
	Circle, Heart, Square, Star, Triangle, Bear, Duck, Elephant, Rabbit, Fish
}

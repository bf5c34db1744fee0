using data;

namespace game
{
	/// <summary>Pieces of one cloth a customer took from a rack, at the rack's price.</summary>
	public class BasketItem
	{
		public Cloth cloth_;
		public int count_;
		public int price_;

		public BasketItem(Cloth cloth, int count, int price)
		{
			cloth_ = cloth;
			count_ = count;
			price_ = price;
		}
	}
}

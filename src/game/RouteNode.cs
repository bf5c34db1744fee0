namespace game
{
	/// <summary>
	/// A point of a floor's route graph where people walk: the middle of an aisle cell, or a point
	/// of the street in front of the shop.
	/// </summary>
	public class RouteNode
	{
		public const int TYPE_NORMAL = 0;
		public const int TYPE_ENTRANCE = 1;
		/// <summary>The elevator hall: where people wait for the car.</summary>
		public const int TYPE_ELEVATOR_HALL = 2;
		/// <summary>Inside the elevator car.</summary>
		public const int TYPE_ELEVATOR_CAR = 3;

		/// <summary>Position in world pixels.</summary>
		public int x_, y_;
		/// <summary>The grid cell; outside 0..Map.SIZE-1 for the street.</summary>
		public int xi_, yi_;
		/// <summary>0 normal, 1 entrance, 2 elevator hall, 3 elevator car.</summary>
		public int type_;
		public RouteBranch[] branches_ = new RouteBranch[0];
		/// <summary>Index in its RouteGraph's nodes_.</summary>
		public int index_;

		public RouteNode(int index, int xi, int yi, int x, int y, int type)
		{
			this.index_ = index;
			this.xi_ = xi;
			this.yi_ = yi;
			this.x_ = x;
			this.y_ = y;
			this.type_ = type;
		}

		/// <summary>The branch that joins this node to the other one, or null.</summary>
		public RouteBranch GetBranch(RouteNode other)
		{
			for (int i = 0; i < this.branches_.Length; i++)
			{
				if (this.branches_[i].GetOther(this) == other)
				{
					return this.branches_[i];
				}
			}
			return null;
		}

		public void AddBranch(RouteBranch branch)
		{
			RouteBranch[] branches = new RouteBranch[this.branches_.Length + 1];
			System.Array.Copy(this.branches_, branches, this.branches_.Length);
			branches[this.branches_.Length] = branch;
			this.branches_ = branches;
		}
	}
}

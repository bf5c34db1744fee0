namespace game
{
	/// <summary>A walkable link between two route nodes, usable both ways.</summary>
	public class RouteBranch
	{
		/// <summary>The two ends.</summary>
		public RouteNode[] nodes_;
		/// <summary>Length in world pixels.</summary>
		public int length_;

		public RouteBranch(RouteNode a, RouteNode b)
		{
			this.nodes_ = new RouteNode[] { a, b };
			int dx = a.x_ - b.x_;
			int dy = a.y_ - b.y_;
			this.length_ = (int)System.Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>The end that is not the given node.</summary>
		public RouteNode GetOther(RouteNode node)
		{
			return (this.nodes_[0] == node) ? this.nodes_[1] : this.nodes_[0];
		}
	}
}

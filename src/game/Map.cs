using bririlin.unity.io;
using bririlin.unity.util;
using java.io;
using java.util;

using data;
using main;

namespace game
{
	/// <summary>
	/// One floor of the shop (map_[floor], 0 = B1, 1 = 1F): a square grid of chips built from a
	/// floor type's layout in res/floor.tsv, its route graph, and on the street floor the street
	/// in front of the shop.
	/// The grid is drawn as a diamond: cell (xi, yi) has its middle at GetCellX/GetCellY, so +xi
	/// runs down-right and +yi down-left on screen. The street runs along the last column, outside
	/// the grid, from up-right (STREET_BEGIN) to down-left (STREET_END).
	/// </summary>
	public class Map
	{
		/// <summary>Rows and columns of every floor.</summary>
		public const int SIZE = 12;
		/// <summary>Size of a cell's diamond on screen.</summary>
		public const int CHIP_WIDTH = 32;
		public const int CHIP_HEIGHT = 16;
		/// <summary>Top corner of the grid in world pixels.</summary>
		public const int ORIGIN_X = 192;
		public const int ORIGIN_Y = 40;
		/// <summary>The floor on the street.</summary>
		public const int STREET_FLOOR = 1;
		/// <summary>Column of the street, and its first and last row.</summary>
		public const int STREET_XI = SIZE;
		public const int STREET_BEGIN = -6;
		public const int STREET_END = SIZE + 5;

		public static string[] FLOOR_NAME = { "B1F", "1F", "2F", "3F", "4F", "5F", "6F", "7F" };
		/// <summary>The order in which floors are added to the shop (6F and 7F last, by their own plans, requests 4 and 5).</summary>
		public static int[] ENLARGE_FLOOR_SEQUENCE = { 2, 0, 3, 4, 5, 6, 7 };

		/// <summary>Cells of each floor type's layout: [type][y][x].</summary>
		private static string[][][] layouts_;

		public int floor_;
		public bool enable_;
		public int floorType_;
		/// <summary>[row yi][column xi].</summary>
		public MapChip[][] chips_;
		public RouteGraph route_;
		/// <summary>Street nodes in front of the entrance, where leaving customers head.</summary>
		public RouteNode[] outSideEntrancePoints_ = new RouteNode[0];
		/// <summary>Passer routes (RouteNode lists) along the street; passers walk last to first.</summary>
		public Vector[] passerRoute_ = new Vector[0];
		/// <summary>Where customers go home: the street ends, or the stairs on other floors.</summary>
		public MapChip[] homes_ = new MapChip[0];
		/// <summary>The place behind the register; points_[0] is its node.</summary>
		public MapChip counterBack_;
		/// <summary>The entrance, once AddEntrance linked it to the street; null otherwise.</summary>
		public MapChip entrance_;
		/// <summary>The elevator car's chip; points_[0] is the car node (type 3).</summary>
		public MapChip elevatorChip_;
		/// <summary>Garbage on the floor: int[] {x, y} world positions.</summary>
		public Vector garbages_ = new Vector();
		/// <summary>Stage event held on the floor (index into stages_), int.MaxValue none.</summary>
		public int stage_ = int.MaxValue;
		/// <summary>1 while the stage event runs.</summary>
		public int stageState_;

		private string[][] cells_;
		private RouteNode[][] nodes_;
		private RouteNode[] street_;

		/// <summary>An empty floor of type 0; it stays disabled until the shop takes it in.</summary>
		public Map(int floor)
		{
			this.floor_ = floor;
			this.Init(0);
		}

		/// <summary>World x of the middle of a cell.</summary>
		public static int GetCellX(int xi, int yi)
		{
			return ORIGIN_X + (xi - yi) * (CHIP_WIDTH / 2);
		}

		/// <summary>World y of the middle of a cell.</summary>
		public static int GetCellY(int xi, int yi)
		{
			return ORIGIN_Y + (xi + yi) * (CHIP_HEIGHT / 2) + CHIP_HEIGHT / 2;
		}

		/// <summary>Reads res/floor.tsv once.</summary>
		private static string[][] GetLayout(int type)
		{
			if (layouts_ == null)
			{
				string[][] rows = StreamingData.GetInstance().ReadTable("floor");
				int types = 0;
				for (int i = 0; i < rows.Length; i++)
				{
					types = System.Math.Max(types, int.Parse(rows[i][0]) + 1);
				}
				string[][][] layouts = new string[types][][];
				for (int i = 0; i < rows.Length; i++)
				{
					int t = int.Parse(rows[i][0]);
					int y = int.Parse(rows[i][1]);
					if (layouts[t] == null)
					{
						layouts[t] = new string[SIZE][];
					}
					layouts[t][y] = new string[SIZE];
					System.Array.Copy(rows[i], 2, layouts[t][y], 0, SIZE);
				}
				layouts_ = layouts;
			}
			string[][] layout = layouts_[type];
			for (int y = 0; y < SIZE; y++)
			{
				if (layout == null || layout[y] == null)
				{
					throw new System.IO.InvalidDataException("floor type " + type + " row " + y);
				}
			}
			return layout;
		}

		/// <summary>A slot cell: layout digit, place-type digit, optionally ":WxH".</summary>
		private static bool IsSlot(string cell)
		{
			return cell.Length >= 2 && (cell[0] == '0' || cell[0] == '1') && char.IsDigit(cell[1]);
		}

		private static bool IsWalkable(string cell)
		{
			return cell == "." || cell == "E" || cell == "S" || cell == "C" || cell == "v";
		}

		/// <summary>
		/// Builds the floor from the layout of a floor type: chips, route graph, use points, and on
		/// the street floor the street. Fixtures on the old grid leave allEquipments_ and order_;
		/// ChangeFloorType keeps the ones that fit.
		/// </summary>
		public void Init(int floorType)
		{
			this.ReleaseChips();
			this.floorType_ = floorType;
			this.cells_ = GetLayout(floorType);
			this.route_ = new RouteGraph();
			this.chips_ = new MapChip[SIZE][];
			this.nodes_ = new RouteNode[SIZE][];
			this.street_ = null;
			this.counterBack_ = null;
			this.entrance_ = null;
			this.elevatorChip_ = null;
			this.outSideEntrancePoints_ = new RouteNode[0];
			this.passerRoute_ = new Vector[0];
			this.garbages_.RemoveAllElements();
			for (int y = 0; y < SIZE; y++)
			{
				this.chips_[y] = new MapChip[SIZE];
				this.nodes_[y] = new RouteNode[SIZE];
				for (int x = 0; x < SIZE; x++)
				{
					this.chips_[y][x] = new MapChip(this, x, y);
				}
			}
			// Slots: the top-left cell names layout, place type and size; the covered cells
			// point back to it.
			for (int y = 0; y < SIZE; y++)
			{
				for (int x = 0; x < SIZE; x++)
				{
					string cell = this.cells_[y][x];
					if (!IsSlot(cell))
					{
						continue;
					}
					int w = 1;
					int h = 1;
					int colon = cell.IndexOf(':');
					if (colon >= 0)
					{
						string[] size = cell.Substring(colon + 1).Split('x');
						w = int.Parse(size[0]);
						h = int.Parse(size[1]);
					}
					MapChip top = this.chips_[y][x];
					for (int dy = 0; dy < h; dy++)
					{
						for (int dx = 0; dx < w; dx++)
						{
							MapChip chip = this.chips_[y + dy][x + dx];
							chip.layout_ = cell[0] - '0';
							chip.placeType_ = cell[1] - '0';
							chip.cellWidth_ = w;
							chip.cellHeight_ = h;
							if (chip != top)
							{
								chip.parent_ = top;
							}
						}
					}
				}
			}
			for (int y = 0; y < SIZE; y++)
			{
				for (int x = 0; x < SIZE; x++)
				{
					MapChip chip = this.chips_[y][x];
					MapChip top = (chip.parent_ != null) ? chip.parent_ : chip;
					// The middle of the slot's footprint.
					chip.x_ = ORIGIN_X + ((2 * top.xi_ + top.cellWidth_) - (2 * top.yi_ + top.cellHeight_)) * (CHIP_WIDTH / 4);
					chip.y_ = ORIGIN_Y + ((2 * top.xi_ + top.cellWidth_) + (2 * top.yi_ + top.cellHeight_)) * (CHIP_HEIGHT / 4);
				}
			}
			// Nodes on walkable cells and the elevator car; branches between side-by-side cells.
			// The car is reached only from the hall.
			for (int y = 0; y < SIZE; y++)
			{
				for (int x = 0; x < SIZE; x++)
				{
					string cell = this.cells_[y][x];
					if (IsWalkable(cell) || cell == "V")
					{
						int type = RouteNode.TYPE_NORMAL;
						if (cell == "v")
						{
							type = RouteNode.TYPE_ELEVATOR_HALL;
						}
						else if (cell == "V")
						{
							type = RouteNode.TYPE_ELEVATOR_CAR;
						}
						this.nodes_[y][x] = this.route_.AddNode(x, y, GetCellX(x, y), GetCellY(x, y), type);
					}
				}
			}
			for (int y = 0; y < SIZE; y++)
			{
				for (int x = 0; x < SIZE; x++)
				{
					if (x + 1 < SIZE)
					{
						this.LinkCells(this.nodes_[y][x], this.nodes_[y][x + 1]);
					}
					if (y + 1 < SIZE)
					{
						this.LinkCells(this.nodes_[y][x], this.nodes_[y + 1][x]);
					}
				}
			}
			for (int y = 0; y < SIZE; y++)
			{
				for (int x = 0; x < SIZE; x++)
				{
					MapChip chip = this.chips_[y][x];
					if (chip.parent_ != null)
					{
						continue;
					}
					if (chip.layout_ == 2)
					{
						RouteNode node = this.nodes_[y][x];
						chip.SetPoints((node != null) ? new RouteNode[] { node } : new RouteNode[0]);
					}
					else
					{
						chip.SetPoints(this.GetSlotPoints(chip));
					}
					string cell = this.cells_[y][x];
					if (cell == "C" && this.counterBack_ == null)
					{
						this.counterBack_ = chip;
					}
					else if (cell == "V" && this.elevatorChip_ == null)
					{
						this.elevatorChip_ = chip;
					}
				}
			}
			// Covered chips share their slot's points and lines.
			for (int y = 0; y < SIZE; y++)
			{
				for (int x = 0; x < SIZE; x++)
				{
					MapChip chip = this.chips_[y][x];
					if (chip.parent_ != null)
					{
						chip.points_ = chip.parent_.points_;
						chip.queues_ = chip.parent_.queues_;
					}
				}
			}
			if (this.floor_ == STREET_FLOOR)
			{
				this.BuildStreet();
			}
			else
			{
				Vector stairs = new Vector();
				for (int y = 0; y < SIZE; y++)
				{
					for (int x = 0; x < SIZE; x++)
					{
						if (this.cells_[y][x] == "S")
						{
							stairs.AddElement(this.chips_[y][x]);
						}
					}
				}
				this.homes_ = new MapChip[stairs.Size()];
				for (int i = 0; i < this.homes_.Length; i++)
				{
					this.homes_[i] = (MapChip)stairs.ElementAt(i);
				}
			}
		}

		private void LinkCells(RouteNode a, RouteNode b)
		{
			if (a == null || b == null)
			{
				return;
			}
			bool car = a.type_ == RouteNode.TYPE_ELEVATOR_CAR || b.type_ == RouteNode.TYPE_ELEVATOR_CAR;
			if (car && a.type_ + b.type_ != RouteNode.TYPE_ELEVATOR_HALL + RouteNode.TYPE_ELEVATOR_CAR)
			{
				return;
			}
			this.route_.Link(a, b);
		}

		/// <summary>
		/// The nodes in front of a slot: the row below it for layout 0, the column right of it for
		/// layout 1; any walkable neighbour when the front has none.
		/// </summary>
		private RouteNode[] GetSlotPoints(MapChip chip)
		{
			Vector points = new Vector();
			if (chip.layout_ == 0)
			{
				for (int dx = 0; dx < chip.cellWidth_; dx++)
				{
					this.AddPoint(points, chip.xi_ + dx, chip.yi_ + chip.cellHeight_);
				}
			}
			else
			{
				for (int dy = 0; dy < chip.cellHeight_; dy++)
				{
					this.AddPoint(points, chip.xi_ + chip.cellWidth_, chip.yi_ + dy);
				}
			}
			if (points.Size() == 0)
			{
				for (int dx = 0; dx < chip.cellWidth_; dx++)
				{
					this.AddPoint(points, chip.xi_ + dx, chip.yi_ - 1);
					this.AddPoint(points, chip.xi_ + dx, chip.yi_ + chip.cellHeight_);
				}
				for (int dy = 0; dy < chip.cellHeight_; dy++)
				{
					this.AddPoint(points, chip.xi_ - 1, chip.yi_ + dy);
					this.AddPoint(points, chip.xi_ + chip.cellWidth_, chip.yi_ + dy);
				}
			}
			RouteNode[] slotPoints = new RouteNode[points.Size()];
			for (int i = 0; i < slotPoints.Length; i++)
			{
				slotPoints[i] = (RouteNode)points.ElementAt(i);
			}
			return slotPoints;
		}

		private void AddPoint(Vector points, int xi, int yi)
		{
			RouteNode node = this.GetRouteNode(xi, yi);
			if (node != null && node.type_ != RouteNode.TYPE_ELEVATOR_CAR && points.IndexOf(node) < 0)
			{
				points.AddElement(node);
			}
		}

		/// <summary>The route node of a cell (or of the street), or null.</summary>
		public RouteNode GetRouteNode(int xi, int yi)
		{
			if (xi == STREET_XI && this.street_ != null && yi >= STREET_BEGIN && yi <= STREET_END)
			{
				return this.street_[yi - STREET_BEGIN];
			}
			if (xi < 0 || yi < 0 || xi >= SIZE || yi >= SIZE)
			{
				return null;
			}
			return this.nodes_[yi][xi];
		}

		/// <summary>The street, its two passer routes, and a home at each end.</summary>
		private void BuildStreet()
		{
			this.street_ = new RouteNode[STREET_END - STREET_BEGIN + 1];
			Vector down = new Vector();
			Vector up = new Vector();
			for (int i = 0; i < this.street_.Length; i++)
			{
				int yi = STREET_BEGIN + i;
				this.street_[i] = this.route_.AddNode(STREET_XI, yi, GetCellX(STREET_XI, yi), GetCellY(STREET_XI, yi), RouteNode.TYPE_NORMAL);
				if (i > 0)
				{
					this.route_.Link(this.street_[i - 1], this.street_[i]);
				}
				down.AddElement(this.street_[i]);
			}
			for (int i = this.street_.Length - 1; i >= 0; i--)
			{
				up.AddElement(this.street_[i]);
			}
			this.passerRoute_ = new Vector[] { down, up };
			this.homes_ = new MapChip[] { this.MakeHome(this.street_[0]), this.MakeHome(this.street_[this.street_.Length - 1]) };
		}

		private MapChip MakeHome(RouteNode node)
		{
			MapChip home = new MapChip(this, node.xi_, node.yi_);
			home.x_ = node.x_;
			home.y_ = node.y_;
			home.SetPoints(new RouteNode[] { node });
			return home;
		}

		/// <summary>
		/// Opens the entrance: links the entrance cell (E) to the street in front of it and sets
		/// outSideEntrancePoints_ to that street node and its two neighbours. Only the street floor
		/// has a street.
		/// </summary>
		public void AddEntrance()
		{
			if (this.street_ == null)
			{
				return;
			}
			Vector outside = new Vector();
			for (int y = 0; y < SIZE; y++)
			{
				for (int x = 0; x < SIZE; x++)
				{
					if (this.cells_[y][x] != "E")
					{
						continue;
					}
					RouteNode node = this.nodes_[y][x];
					RouteNode front = this.GetRouteNode(STREET_XI, y);
					node.type_ = RouteNode.TYPE_ENTRANCE;
					if (node.GetBranch(front) == null)
					{
						this.route_.Link(node, front);
					}
					this.entrance_ = this.chips_[y][x];
					for (int dy = -1; dy <= 1; dy++)
					{
						RouteNode point = this.GetRouteNode(STREET_XI, y + dy);
						if (point != null && outside.IndexOf(point) < 0)
						{
							outside.AddElement(point);
						}
					}
				}
			}
			this.outSideEntrancePoints_ = new RouteNode[outside.Size()];
			for (int i = 0; i < this.outSideEntrancePoints_.Length; i++)
			{
				this.outSideEntrancePoints_[i] = (RouteNode)outside.ElementAt(i);
			}
		}

		/// <summary>Takes the fixtures of the current grid out of allEquipments_ and order_; their models count them no more.</summary>
		private void ReleaseChips()
		{
			if (this.chips_ == null)
			{
				return;
			}
			AppData apdat = AppData.GetInstance();
			if (apdat == null)
			{
				return;
			}
			for (int y = 0; y < this.chips_.Length; y++)
			{
				for (int x = 0; x < this.chips_[y].Length; x++)
				{
					MapChip chip = this.chips_[y][x];
					if (chip.parent_ != null || chip.model_ == null)
					{
						continue;
					}
					chip.model_.refCount_--;
					if (apdat.allEquipments_ != null)
					{
						apdat.allEquipments_.RemoveElement(chip);
					}
					if (apdat.order_ != null)
					{
						apdat.order_.RemoveElement(chip);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the floor as another floor type. Fixtures whose slot (same place, size and a
		/// buildable layout) exists in the new layout move there with their state; the others
		/// are removed and give back their cloth.
		/// </summary>
		public void ChangeFloorType(int type)
		{
			AppData apdat = AppData.GetInstance();
			Vector kept = new Vector();
			for (int y = 0; y < this.chips_.Length; y++)
			{
				for (int x = 0; x < this.chips_[y].Length; x++)
				{
					MapChip chip = this.chips_[y][x];
					if (chip.parent_ != null || chip.model_ == null)
					{
						continue;
					}
					ByteArrayOutputStream bytes = new ByteArrayOutputStream();
					chip.Serialize(bytes);
					bool ordered = apdat != null && apdat.order_ != null && apdat.order_.IndexOf(chip) >= 0;
					kept.AddElement(new object[] { chip, bytes.ToByteArray(), ordered });
					bytes.Close();
				}
			}
			bool entrance = this.entrance_ != null;
			this.Init(type);
			if (entrance)
			{
				this.AddEntrance();
			}
			for (int i = 0; i < kept.Size(); i++)
			{
				object[] entry = (object[])kept.ElementAt(i);
				MapChip old = (MapChip)entry[0];
				MapChip chip = this.chips_[old.yi_][old.xi_];
				if (chip.parent_ == null && chip.layout_ != 2 && chip.cellWidth_ == old.cellWidth_ && chip.cellHeight_ == old.cellHeight_)
				{
					ByteArrayInputStream bytes = new ByteArrayInputStream((byte[])entry[1]);
					chip.Deserialize(bytes);
					bytes.Close();
					if ((bool)entry[2])
					{
						apdat.order_.AddElement(chip);
					}
				}
				else if (old.cloth_ != null)
				{
					old.cloth_.DownRefCount();
				}
			}
			if (this.enable_)
			{
				this.UpdateClothCombination(false);
			}
		}

		/// <summary>
		/// Finds the cloth combinations on this floor: two racks side by side whose clothes are on
		/// the two sides of a ClothCombination. Each such rack records the combination in
		/// combination_; a combination seen for the first time becomes visible_, and new_ when
		/// announce is true.
		/// </summary>
		public void UpdateClothCombination(bool announce)
		{
			AppData apdat = AppData.GetInstance();
			ClothCombination[] combinations = apdat.combinations_;
			for (int y = 0; y < SIZE; y++)
			{
				for (int x = 0; x < SIZE; x++)
				{
					this.chips_[y][x].combination_ = -1;
				}
			}
			if (combinations == null)
			{
				return;
			}
			for (int y = 0; y < SIZE; y++)
			{
				for (int x = 0; x < SIZE; x++)
				{
					MapChip chip = this.chips_[y][x];
					if (chip.parent_ != null || !IsRack(chip))
					{
						continue;
					}
					// The cells around the slot, each resolved to the slot that covers it.
					for (int dy = -1; dy <= chip.cellHeight_; dy++)
					{
						for (int dx = -1; dx <= chip.cellWidth_; dx++)
						{
							bool inside = dx >= 0 && dx < chip.cellWidth_ && dy >= 0 && dy < chip.cellHeight_;
							bool side = (dx >= 0 && dx < chip.cellWidth_) || (dy >= 0 && dy < chip.cellHeight_);
							int nx = x + dx;
							int ny = y + dy;
							if (inside || !side || nx < 0 || ny < 0 || nx >= SIZE || ny >= SIZE)
							{
								continue;
							}
							MapChip other = this.chips_[ny][nx];
							if (other.parent_ != null)
							{
								other = other.parent_;
							}
							if (!IsRack(other))
							{
								continue;
							}
							for (int i = 0; i < combinations.Length; i++)
							{
								if (!IsCombination(combinations[i], chip.cloth_.id_, other.cloth_.id_))
								{
									continue;
								}
								chip.combination_ = i;
								other.combination_ = i;
								if (!combinations[i].visible_)
								{
									combinations[i].visible_ = true;
									if (announce)
									{
										combinations[i].new_ = true;
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>A rack showing a cloth, not being taken down.</summary>
		public static bool IsRack(MapChip chip)
		{
			return chip.model_ != null && chip.model_.buildCategory_ == 0 && chip.cloth_ != null && chip.state_ != MapChip.STATE_DESTROY;
		}

		/// <summary>Whether one cloth is on side 0 and the other on side 1 (either way round).</summary>
		private static bool IsCombination(ClothCombination combination, int a, int b)
		{
			if (combination.combination_ == null || combination.combination_.Length < 2)
			{
				return false;
			}
			int[] side0 = combination.combination_[0];
			int[] side1 = combination.combination_[1];
			return (System.Array.IndexOf(side0, a) >= 0 && System.Array.IndexOf(side1, b) >= 0)
				|| (System.Array.IndexOf(side0, b) >= 0 && System.Array.IndexOf(side1, a) >= 0);
		}

		/// <summary>Holds a stage event (an index into stages_) on the floor from now.</summary>
		public void SetStage(int stage)
		{
			this.stage_ = stage;
			this.stageState_ = 1;
			AppData.GetInstance().stages_[stage].count_++;
		}

		/// <summary>Drops a piece of garbage at a world position.</summary>
		public void AddGarbage(int x, int y)
		{
			this.garbages_.AddElement(new int[] { x, y });
		}

		public int GetGarbageCount()
		{
			return this.garbages_.Size();
		}

		public void ClearGarbage()
		{
			this.garbages_.RemoveAllElements();
		}

		/// <summary>Picks up the piece of garbage nearest to a world position.</summary>
		public void RemoveGarbage(int x, int y)
		{
			int nearest = -1;
			long best = long.MaxValue;
			for (int i = 0; i < this.garbages_.Size(); i++)
			{
				int[] garbage = (int[])this.garbages_.ElementAt(i);
				long dx = garbage[0] - x;
				long dy = garbage[1] - y;
				long d = dx * dx + dy * dy;
				if (d < best)
				{
					best = d;
					nearest = i;
				}
			}
			if (nearest >= 0)
			{
				this.garbages_.RemoveElementAt(nearest);
			}
		}

		/// <summary>
		/// Writes enable_, floorType_, whether the entrance is open, the stage event, the garbage,
		/// then every fixture as its grid position and MapChip.Serialize.
		/// </summary>
		public void Serialize(ByteArrayOutputStream bytes)
		{
			StreamUtil.WriteBoolean(bytes, this.enable_);
			StreamUtil.WriteInt(bytes, this.floorType_);
			StreamUtil.WriteBoolean(bytes, this.entrance_ != null);
			StreamUtil.WriteInt(bytes, this.stage_);
			StreamUtil.WriteInt(bytes, this.stageState_);
			StreamUtil.WriteInt(bytes, this.garbages_.Size());
			for (int i = 0; i < this.garbages_.Size(); i++)
			{
				int[] garbage = (int[])this.garbages_.ElementAt(i);
				StreamUtil.WriteInt(bytes, garbage[0]);
				StreamUtil.WriteInt(bytes, garbage[1]);
			}
			int count = 0;
			for (int y = 0; y < SIZE; y++)
			{
				for (int x = 0; x < SIZE; x++)
				{
					if (this.chips_[y][x].parent_ == null && this.chips_[y][x].model_ != null)
					{
						count++;
					}
				}
			}
			StreamUtil.WriteInt(bytes, count);
			for (int y = 0; y < SIZE; y++)
			{
				for (int x = 0; x < SIZE; x++)
				{
					MapChip chip = this.chips_[y][x];
					if (chip.parent_ == null && chip.model_ != null)
					{
						StreamUtil.WriteInt(bytes, x);
						StreamUtil.WriteInt(bytes, y);
						chip.Serialize(bytes);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the floor Serialize wrote: Init with the saved floor type, the entrance, then
		/// the fixtures, which join allEquipments_ again (order_ is AppData's, from its own bin).
		/// </summary>
		public void Deserialize(ByteArrayInputStream bytes)
		{
			this.enable_ = StreamUtil.ReadBoolean(bytes);
			int type = StreamUtil.ReadInt(bytes);
			bool entrance = StreamUtil.ReadBoolean(bytes);
			this.Init(type);
			if (entrance)
			{
				this.AddEntrance();
			}
			this.stage_ = StreamUtil.ReadInt(bytes);
			this.stageState_ = StreamUtil.ReadInt(bytes);
			for (int length = StreamUtil.ReadInt(bytes), i = 0; i < length; i++)
			{
				int x = StreamUtil.ReadInt(bytes);
				int y = StreamUtil.ReadInt(bytes);
				this.AddGarbage(x, y);
			}
			for (int length = StreamUtil.ReadInt(bytes), i = 0; i < length; i++)
			{
				int x = StreamUtil.ReadInt(bytes);
				int y = StreamUtil.ReadInt(bytes);
				this.chips_[y][x].Deserialize(bytes);
			}
		}
	}

	/// <summary>
	/// The route graph of a floor: its nodes and the shortest-path search people use to walk.
	/// </summary>
	public class RouteGraph
	{
		/// <summary>Searches run since GameForm last reset it (once a step).</summary>
		public static int _sCount;

		public RouteNode[] nodes_ = new RouteNode[0];
		public int nodeNum_;

		public RouteNode AddNode(int xi, int yi, int x, int y, int type)
		{
			if (this.nodeNum_ == this.nodes_.Length)
			{
				RouteNode[] nodes = new RouteNode[System.Math.Max(16, this.nodes_.Length * 2)];
				System.Array.Copy(this.nodes_, nodes, this.nodeNum_);
				this.nodes_ = nodes;
			}
			RouteNode node = new RouteNode(this.nodeNum_, xi, yi, x, y, type);
			this.nodes_[this.nodeNum_] = node;
			this.nodeNum_++;
			return node;
		}

		public RouteBranch Link(RouteNode a, RouteNode b)
		{
			RouteBranch branch = new RouteBranch(a, b);
			a.AddBranch(branch);
			b.AddBranch(branch);
			return branch;
		}

		/// <summary>
		/// The node nearest to a world position; with inside true only nodes of the floor grid
		/// (not the street).
		/// </summary>
		public RouteNode GetNearRouteNode(int x, int y, bool inside)
		{
			RouteNode nearest = null;
			long best = long.MaxValue;
			for (int i = 0; i < this.nodeNum_; i++)
			{
				RouteNode node = this.nodes_[i];
				if (inside && (node.xi_ < 0 || node.yi_ < 0 || node.xi_ >= Map.SIZE || node.yi_ >= Map.SIZE))
				{
					continue;
				}
				long dx = node.x_ - x;
				long dy = node.y_ - y;
				long d = dx * dx + dy * dy;
				if (d < best)
				{
					best = d;
					nearest = node;
				}
			}
			return nearest;
		}

		private bool Contains(RouteNode node)
		{
			return node != null && node.index_ < this.nodeNum_ && this.nodes_[node.index_] == node;
		}

		private static int Distance(RouteNode a, RouteNode b)
		{
			int dx = a.x_ - b.x_;
			int dy = a.y_ - b.y_;
			return (int)System.Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>
		/// The shortest walk from one node to another of this graph (A*). On success route holds
		/// the nodes to walk through, the destination first and the next node last (from itself
		/// is left out, so from == to gives an empty route); false when there is no way.
		/// </summary>
		public bool Search(RouteNode from, RouteNode to, Vector route)
		{
			_sCount++;
			route.RemoveAllElements();
			if (!this.Contains(from) || !this.Contains(to))
			{
				return false;
			}
			if (from == to)
			{
				return true;
			}
			int[] cost = new int[this.nodeNum_];
			int[] prev = new int[this.nodeNum_];
			bool[] closed = new bool[this.nodeNum_];
			for (int i = 0; i < this.nodeNum_; i++)
			{
				cost[i] = int.MaxValue;
				prev[i] = -1;
			}
			Vector open = new Vector();
			cost[from.index_] = 0;
			open.AddElement(from);
			while (open.Size() > 0)
			{
				int bestIndex = 0;
				int bestScore = int.MaxValue;
				for (int i = 0; i < open.Size(); i++)
				{
					RouteNode candidate = (RouteNode)open.ElementAt(i);
					int score = cost[candidate.index_] + Distance(candidate, to);
					if (score < bestScore)
					{
						bestScore = score;
						bestIndex = i;
					}
				}
				RouteNode node = (RouteNode)open.ElementAt(bestIndex);
				open.RemoveElementAt(bestIndex);
				if (closed[node.index_])
				{
					continue;
				}
				closed[node.index_] = true;
				if (node == to)
				{
					for (int i = to.index_; i != from.index_; i = prev[i])
					{
						route.AddElement(this.nodes_[i]);
					}
					return true;
				}
				for (int i = 0; i < node.branches_.Length; i++)
				{
					RouteBranch branch = node.branches_[i];
					RouteNode next = branch.GetOther(node);
					if (closed[next.index_])
					{
						continue;
					}
					int c = cost[node.index_] + branch.length_;
					if (c < cost[next.index_])
					{
						cost[next.index_] = c;
						prev[next.index_] = node.index_;
						open.AddElement(next);
					}
				}
			}
			return false;
		}
	}
}

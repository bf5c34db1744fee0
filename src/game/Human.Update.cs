using bririlin.unity.ui;
using java.lang;
using java.util;

using data;
using main;

namespace game
{
	/// <summary>
	/// 人間クラス: the script queue, walking, and where a person goes next.
	/// </summary>
	public partial class Human
	{
		/// <summary>Standing still, and walking.</summary>
		public const int STATE_WAIT = 1;
		public const int STATE_MOVE = 2;
		public const int STATE_IDEA_FIND = 35;
		public const int STATE_MOVE_FAST = 36;
		public const int STATE_STAGE_EVENTER = 37;
		public const int STATE_STAGE_SEAT = 38;
		public const int STATE_HAIRCUT = 39;

		public const int SUB_STATE_MOVING = 1;
		public const int SUB_STATE_WAIT = 2;
		public const int SUB_STATE_HAND_UP = 3;
		public const int SUB_STATE_MOVE_ROTATE = 4;
		public const int SUB_STATE_CHANGE_JOB = 5;
		public const int SUB_STATE_CHANGE_CLOTH = 6;

		/// <summary>Script commands: turn after a wait, and clean (also the shopping bag sheet).</summary>
		public const int SCR_ROTATE = 15;
		public const int SCR_CLEANER = 19;

		public const int EFFECT_SATISFACTION_FRAME = 50;
		/// <summary>Steps each effect shows (4 request, 5 satisfaction).</summary>
		public static int[] EFFECT_FRAME = { 40, 40, 40, 40, 60, EFFECT_SATISFACTION_FRAME };

		/// <summary>
		/// Pay icons: one starts every PAY_NEXT_INTERVAL / counterSpeed_ steps and rises PAY_SPEED01 px
		/// a step until PAY_FRAME01, PAY_SPEED02 until PAY_FRAME02, then PAY_SPEED03 up to
		/// PAY_ANIMATION_HEIGHT, where it holds until PAY_FRAME + PAY_FRAME_WAIT / counterSpeed_.
		/// </summary>
		public const int PAY_NEXT_INTERVAL = 60;
		public const int PAY_FRAME01 = 4, PAY_FRAME02 = 10;
		public const int PAY_SPEED01 = 3, PAY_SPEED02 = 1, PAY_SPEED03 = 1;
		public const int PAY_ANIMATION_HEIGHT = 20;
		public const int PAY_FRAME = 24, PAY_FRAME_WAIT = 60;

		/// <summary>A brisk walk, in 1/100 px a step.</summary>
		public const int ACCEL_MID = 350;

		/// <summary>Route searches since GameForm last reset it (once a step).</summary>
		public static int snSearchRouteCount;

		/// <summary>Ints of a script command: the command and up to 4 arguments.</summary>
		private const int SCRIPT_SIZE = 5;
		/// <summary>resCom_ sheets of the effects (variant = effect id) and of the balloons (frame = id).</summary>
		private const int SEB_EFFECT = 119, SEB_FUKIDASHI = 128;
		/// <summary>Racks a customer looks at in one visit, at most.</summary>
		private const int RACK_VISIT = 3;
		/// <summary>A customer goes to a tenant or the vending machine once in this many searches.</summary>
		private const int TENANT_VISIT = 4;
		/// <summary>Steps a customer stays at a tenant, and at the vending machine.</summary>
		private const int TENANT_FRAME = 240, VENDING_FRAME = 30;
		/// <summary>Steps a customer stands in a line without moving up before giving up.</summary>
		private const int QUEUE_PATIENCE = 600;
		/// <summary>Garbage in the shop that sends the cleaner out.</summary>
		private const int CLEAN_GARBAGE = 3;
		/// <summary>Steps a clerk thinks at an idea fixture (state 21), then stands still with the idea (STATE_IDEA_FIND).</summary>
		private const int IDEA_FRAME = 240, IDEA_FIND_FRAME = 30;
		/// <summary>A clerk with nothing to do goes to an idea fixture of the floor once in this many looks.</summary>
		public static int ideaChance_ = 50;

		public Human groupChild_, groupOwner_;
		/// <summary>The fixture the person heads for or uses.</summary>
		public MapChip dstChip_;
		/// <summary>BasketItems taken from racks.</summary>
		public Vector basket_ = new Vector();
		/// <summary>Steps in the current state, and steps of the idea-making animation.</summary>
		public int frame_, itemFrame_;
		/// <summary>The node reached last, the node walked to, and the route's end.</summary>
		public RouteNode current_, next_, to_;
		/// <summary>Nodes still to walk: the end first, the next node last.</summary>
		public Vector route_ = new Vector();
		/// <summary>Script commands {cmd, args}, [0] runs first.</summary>
		public int[][] script_ = new int[8][];
		public int scriptLength_;
		/// <summary>Effect over the head: id (int.MaxValue none), steps to wait, steps left.</summary>
		public int[] effect_ = { int.MaxValue, 0, 0 };
		/// <summary>Balloon shown, -1 none.</summary>
		public int fukidashi_ = -1;
		private int fukidashiNext_, fukidashiWait_, fukidashiFrame_;
		public int failureSearchCount_;
		/// <summary>The garbage {x, y} the cleaner goes to pick up.</summary>
		public int[] dstGarbage_;
		/// <summary>Fixtures used this visit, and the chip the next route must pass.</summary>
		public Vector historyChip_ = new Vector(), passChips_ = new Vector();

		/// <summary>One step: a passer or the cleaner with nothing to do sets off, the script runs, the frames, effect and balloon go on.</summary>
		public void Update()
		{
			if (scriptLength_ == 0)
			{
				if (type_ == TYPE_PASSER)
				{
					SetCharacter(RandomCharacter(0));
					floor_ = Map.STREET_FLOOR;
					hand_ = -1;
					AddScript(0, 1 + Random(300), 0);
					AddScript(4);
					AddScript(1, chara_.GetWalkSpeed());
					AddScript(20);
				}
				else if (type_ == TYPE_CLEANER && apdat_.GetGarbageCount() >= CLEAN_GARBAGE)
				{
					StartCleaning();
				}
			}
			Script();
			frame_++;
			itemFrame_++;
			UpdateEffect(false);
			UpdateFukidashi(false);
		}

		/// <summary>The cleaner comes out from behind the register of a floor with garbage.</summary>
		private void StartCleaning()
		{
			for (int f = 0; f < apdat_.map_.Length; f++)
			{
				Map map = apdat_.map_[f];
				if (map.enable_ && map.GetGarbageCount() > 0 && map.counterBack_ != null)
				{
					if (chara_ == null)
					{
						SetCharacter(RandomCharacter(2));
					}
					floor_ = f;
					current_ = map.counterBack_.points_[0];
					x_ = current_.x_;
					y_ = current_.y_;
					AddScript(30);
					return;
				}
			}
		}

		public void ChangeState(int state)
		{
			state_ = state;
			frame_ = 0;
		}

		public void AddScript(int cmd, params int[] args)
		{
			Insert(scriptLength_, cmd, args);
		}

		/// <summary>Puts a command first.</summary>
		public void InsertScript(int cmd, params int[] args)
		{
			Insert(0, cmd, args);
		}

		/// <summary>Puts a command with three arguments at index.</summary>
		public void Insert_script(int cmd, int a1, int a2, int a3, int index)
		{
			Insert(index, cmd, new int[] { a1, a2, a3 });
		}

		private void Insert(int index, int cmd, int[] args)
		{
			if (scriptLength_ == script_.Length)
			{
				System.Array.Resize(ref script_, scriptLength_ * 2);
			}
			System.Array.Copy(script_, index, script_, index + 1, scriptLength_ - index);
			int[] command = new int[SCRIPT_SIZE];
			command[0] = cmd;
			System.Array.Copy(args, 0, command, 1, args.Length);
			script_[index] = command;
			scriptLength_++;
		}

		/// <summary>Puts commands {cmd, arg} from index on.</summary>
		private void InsertScripts(int index, int[][] commands)
		{
			for (int i = 0; i < commands.Length; i++)
			{
				Insert(index + i, commands[i][0], new int[] { commands[i][1] });
			}
		}

		public void RemoveScript(int index)
		{
			scriptLength_--;
			System.Array.Copy(script_, index + 1, script_, index, scriptLength_ - index);
			script_[scriptLength_] = null;
		}

		public void ClearScript()
		{
			System.Array.Clear(script_, 0, scriptLength_);
			scriptLength_ = 0;
		}

		/// <summary>Steps from (x, y) towards (tx, ty) by speed / 100 px, facing the way; true on arrival.</summary>
		public bool Move(float x, float y, float tx, float ty, int speed)
		{
			float dx = tx - x;
			float dy = ty - y;
			float d = (float)System.Math.Sqrt(dx * dx + dy * dy);
			float step = speed / 100f;
			if (d > 0)
			{
				direction_ = GetDirection(dx, dy);
			}
			if (d <= step)
			{
				x_ = tx;
				y_ = ty;
				return true;
			}
			x_ = x + dx * step / d;
			y_ = y + dy * step / d;
			return false;
		}

		/// <summary>The direction of a move: 0 up-right, 1 down-right, 2 down-left, 3 up-left.</summary>
		private static int GetDirection(float dx, float dy)
		{
			if (dy < 0)
			{
				return dx >= 0 ? 0 : 3;
			}
			return dx > 0 ? 1 : 2;
		}

		/// <summary>
		/// Sets route_ from a node to another of the floor, through the must-pass chip when one is
		/// set (it is then used up); current_ becomes from, to_ the end and next_ the next node.
		/// </summary>
		public bool SearchRoute(RouteNode from, RouteNode to)
		{
			snSearchRouteCount++;
			RouteGraph graph = apdat_.map_[floor_].route_;
			bool found;
			if (passChips_.Size() > 0)
			{
				RouteNode via = ((MapChip)passChips_.ElementAt(0)).points_[0];
				Vector first = new Vector();
				found = graph.Search(from, via, first) && graph.Search(via, to, route_);
				for (int i = 0; found && i < first.Size(); i++)
				{
					route_.AddElement(first.ElementAt(i));
				}
			}
			else
			{
				found = graph.Search(from, to, route_);
			}
			if (!found)
			{
				return false;
			}
			ClearPassChip();
			current_ = from;
			to_ = to;
			next_ = route_.Size() > 0 ? (RouteNode)route_.LastElement() : to;
			return true;
		}

		/// <summary>
		/// Decides where to go next and puts the walk there in place of the search at the head of the
		/// script: a customer now and then uses a tenant or the vending machine and looks at racks
		/// while the shop is open, pays at a register when the basket holds anything, then goes
		/// home; a clerk restocks racks from the warehouse and serves the registers.
		/// </summary>
		public bool ScriptSearchRoute()
		{
			return type_ == TYPE_CLERK ? SearchClerk() : SearchCustomer();
		}

		private bool SearchCustomer()
		{
			if (inShop_ && Random(10) == 0)
			{
				apdat_.map_[floor_].AddGarbage((int)x_, (int)y_);
				apdat_.AddCleanlinessValue(-2);
			}
			int racks = 0;
			bool paid = false;
			for (int i = 0; i < historyChip_.Size(); i++)
			{
				if (((MapChip)historyChip_.ElementAt(i)).IsCounter())
				{
					paid = true;
				}
				else
				{
					racks++;
				}
			}
			if (!paid && apdat_.openShop_ && Random(TENANT_VISIT) == 0)
			{
				Vector chips = GetChips(c => c.model_.charge_ > 0 && c.IsBuildFinish() && historyChip_.IndexOf(c) < 0);
				if (chips.Size() > 0)
				{
					MapChip chip = (MapChip)chips.ElementAt(Random(chips.Size()));
					if (GoTo(chip, chip.points_[Random(chip.points_.Length)]))
					{
						historyChip_.AddElement(chip);
						// The cafe (20) seats the customer, the beauty salon (21) cuts the hair, and at
						// the vending machine the customer waits.
						int state = chip.model_.id_ == 20 ? 33 : chip.model_.id_ == 21 ? STATE_HAIRCUT : STATE_WAIT;
						InsertScripts(2, new int[][] {
							new int[] { 16, state }, new int[] { 0, state == STATE_WAIT ? VENDING_FRAME : TENANT_FRAME }, new int[] { 23, chip.model_.charge_ }, new int[] { 11, 0 }, new int[] { 3, 0 } });
						return true;
					}
				}
			}
			if (!paid && apdat_.openShop_ && (racks == 0 || (racks < RACK_VISIT && Random(2) == 0)))
			{
				Vector chips = GetChips(c => Map.IsRack(c) && c.IsBuildFinish() && historyChip_.IndexOf(c) < 0);
				if (chips.Size() > 0)
				{
					MapChip rack = (MapChip)chips.ElementAt(Random(chips.Size()));
					if (GoTo(rack, rack.points_[Random(rack.points_.Length)]))
					{
						historyChip_.AddElement(rack);
						InsertScripts(2, new int[][] { new int[] { 16, 3 }, new int[] { 13, 0 } });
						return true;
					}
				}
			}
			if (!paid && basket_.Size() > 0)
			{
				Vector chips = GetChips(c => c.IsCounter());
				MapChip counter = null;
				for (int i = 0; i < chips.Size(); i++)
				{
					MapChip chip = (MapChip)chips.ElementAt(i);
					if (counter == null || chip.GetQueueNum() < counter.GetQueueNum())
					{
						counter = chip;
					}
				}
				if (counter != null && GoTo(counter, counter.points_[0]))
				{
					historyChip_.AddElement(counter);
					int total = 0;
					for (int i = 0; i < basket_.Size(); i++)
					{
						BasketItem item = (BasketItem)basket_.ElementAt(i);
						total += item.count_ * item.price_;
					}
					chara_.payMax_ = System.Math.Max(chara_.payMax_, total);
					// Paying lasts until the last price icon is hidden (see Draw, state 11).
					int pay = (basket_.Size() - 1) * (int)(PAY_NEXT_INTERVAL / counter.counterSpeed_) + (int)(PAY_FRAME + PAY_FRAME_WAIT / counter.counterSpeed_) + 2;
					InsertScripts(2, new int[][] {
						new int[] { 10, 0 }, new int[] { 9, 0 }, new int[] { 16, 10 }, new int[] { 0, 10 }, new int[] { 16, 11 }, new int[] { 0, pay },
						new int[] { 23, total }, new int[] { 16, 12 }, new int[] { 0, 15 }, new int[] { 11, 0 }, new int[] { 3, 0 } });
					return true;
				}
			}
			RemoveScript(0);
			GoHome();
			return true;
		}

		private bool SearchClerk()
		{
			MapChip post = null;
			if (dstChip_ != null && dstChip_.IsCounter() && current_ == GetBackPoint(dstChip_))
			{
				post = dstChip_;
				if (post.clerks_.IndexOf(this) < 0)
				{
					post.clerks_.AddElement(this);
				}
			}
			else if (dstChip_ != null && Map.IsRack(dstChip_) && dstChip_.GetPointIndex(current_) >= 0)
			{
				int n = System.Math.Min(dstChip_.capacity_ - dstChip_.itemCount_, dstChip_.warehouse_);
				dstChip_.itemCount_ += n;
				dstChip_.warehouse_ -= n;
			}
			if (post == null || post.GetQueueNum() == 0)
			{
				Vector racks = GetChips(c => Map.IsRack(c) && c.IsBuildFinish() && c.itemCount_ * 2 <= c.capacity_ && c.warehouse_ > 0 && !Targeted(c));
				for (int i = 0; i < racks.Size(); i++)
				{
					MapChip rack = (MapChip)racks.ElementAt(i);
					if (GoTo(rack, rack.points_[0]))
					{
						if (post != null)
						{
							post.clerks_.RemoveElement(this);
						}
						InsertScripts(2, new int[][] { new int[] { 16, 8 }, new int[] { 0, 40 }, new int[] { 3, 0 } });
						return true;
					}
				}
			}
			if (post == null)
			{
				Vector counters = GetChips(c => c.IsCounter() && c.clerks_.Size() == 0 && !Targeted(c));
				for (int i = 0; i < counters.Size(); i++)
				{
					MapChip counter = (MapChip)counters.ElementAt(i);
					if (GoTo(counter, GetBackPoint(counter)))
					{
						InsertScripts(2, new int[][] { new int[] { 16, STATE_WAIT }, new int[] { 3, 0 } });
						return true;
					}
				}
			}
			MapChip back = apdat_.map_[floor_].counterBack_;
			if (!inShop_ && back != null && GoTo(back, back.points_[0]))
			{
				InsertScripts(2, new int[][] { new int[] { 16, STATE_WAIT }, new int[] { 3, 0 } });
				return true;
			}
			// With nothing to do, now and then: think at an idea fixture, then an item is made (command 27).
			if ((post == null || post.GetQueueNum() == 0) && Random(ideaChance_) == 0)
			{
				Vector desks = GetChips(c => c.model_.IsIdea() && c.IsBuildFinish() && !Targeted(c));
				MapChip desk = desks.Size() > 0 ? (MapChip)desks.ElementAt(Random(desks.Size())) : null;
				if (desk != null && GoTo(desk, desk.points_[0]))
				{
					if (post != null)
					{
						post.clerks_.RemoveElement(this);
					}
					InsertScripts(2, new int[][] {
						new int[] { 16, 21 }, new int[] { 0, IDEA_FRAME }, new int[] { 16, STATE_IDEA_FIND }, new int[] { 0, IDEA_FIND_FRAME },
						new int[] { 27, Random(apdat_.items_.Length) }, new int[] { 16, STATE_WAIT }, new int[] { 3, 0 } });
					return true;
				}
			}
			// At the register, or with nothing to do: stand and look again a little later.
			RemoveScript(0);
			InsertScripts(0, new int[][] { new int[] { 16, STATE_WAIT }, new int[] { 0, 30 }, new int[] { 3, 0 } });
			return true;
		}

		/// <summary>The fixtures on the person's floor, with a place to stand, that pass the test.</summary>
		private Vector GetChips(System.Predicate<MapChip> test)
		{
			Vector chips = new Vector();
			for (int i = 0; i < apdat_.allEquipments_.Size(); i++)
			{
				MapChip chip = (MapChip)apdat_.allEquipments_.ElementAt(i);
				if (chip.map_.floor_ == floor_ && chip.points_.Length > 0 && test(chip))
				{
					chips.AddElement(chip);
				}
			}
			return chips;
		}

		/// <summary>Another clerk of the floor heads for or serves the chip.</summary>
		private bool Targeted(MapChip chip)
		{
			Human[] clerks = apdat_.clerks_[floor_];
			for (int i = 0; i < clerks.Length; i++)
			{
				if (clerks[i] != this && clerks[i].dstChip_ == chip)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>The node behind a register, where its clerk stands, or null.</summary>
		private static RouteNode GetBackPoint(MapChip chip)
		{
			return chip.layout_ == 0 ? chip.map_.GetRouteNode(chip.xi_, chip.yi_ - 1) : chip.map_.GetRouteNode(chip.xi_ - 1, chip.yi_);
		}

		/// <summary>Puts a walk to node in place of the search at the head of the script, then a turn to face chip.</summary>
		private bool GoTo(MapChip chip, RouteNode node)
		{
			if (node == null || !SearchRoute(current_, node))
			{
				return false;
			}
			dstChip_ = chip;
			ChangeState(STATE_MOVE);
			RemoveScript(0);
			Insert_script(1, chara_.GetWalkSpeed(), 0, 0, 0);
			Insert_script(17, GetDirection(chip.x_ - node.x_, chip.y_ - node.y_), 0, 0, 1);
			return true;
		}

		/// <summary>Puts the walk home first: to a home of the floor, along the route, then off the map (or out of sight at the stairs).</summary>
		private void GoHome()
		{
			Insert_script(7, 0, 0, 0, 0);
			Insert_script(1, chara_.GetWalkSpeed(), 0, 0, 1);
			Insert_script(floor_ == Map.STREET_FLOOR ? 20 : 16, 0, 0, 0, 2);
		}

		/// <summary>
		/// Follows route_ one step at speed; the command ends with the route. The person is in the
		/// shop on the floor's grid, and out of it on the street or at the end of a walk home.
		/// </summary>
		public void ScriptMoveRoute(int speed)
		{
			if (route_.Size() == 0)
			{
				RemoveScript(0);
				return;
			}
			next_ = (RouteNode)route_.LastElement();
			if (Move(x_, y_, next_.x_, next_.y_, speed))
			{
				current_ = next_;
				route_.RemoveElementAt(route_.Size() - 1);
				inShop_ = current_.xi_ < Map.SIZE && (route_.Size() > 0 || System.Array.IndexOf(apdat_.map_[floor_].homes_, dstChip_) < 0);
				if (route_.Size() == 0)
				{
					RemoveScript(0);
				}
			}
		}

		/// <summary>
		/// Walks up the line of dstChip_ to the person's place in it; true, with the command removed,
		/// once first in line at a register with a clerk, which then rings up. Out of the line, or
		/// after QUEUE_PATIENCE steps without moving up, the customer complains and looks again.
		/// </summary>
		public bool ScriptWaitQueue()
		{
			int line;
			int pos = -1;
			for (line = 0; line < dstChip_.queues_.Length && pos < 0; line++)
			{
				pos = dstChip_.queues_[line].IndexOf(this);
			}
			if (pos < 0 || (state_ == STATE_WAIT && frame_ > QUEUE_PATIENCE))
			{
				dstChip_.DeQueue(this);
				ClearScript();
				SetFukidashi(105, 20, 0);
				AddScript(3);
				return false;
			}
			RouteNode point = dstChip_.points_[line - 1];
			float tx = point.x_ + (point.x_ - dstChip_.x_) * pos / 2f;
			float ty = point.y_ + (point.y_ - dstChip_.y_) * pos / 2f;
			if (!Move(x_, y_, tx, ty, chara_.GetWalkSpeed()))
			{
				if (state_ != STATE_MOVE)
				{
					ChangeState(STATE_MOVE);
				}
				return false;
			}
			if (state_ != STATE_WAIT)
			{
				ChangeState(STATE_WAIT);
				direction_ = GetDirection(dstChip_.x_ - point.x_, dstChip_.y_ - point.y_);
			}
			if (pos > 0 || dstChip_.clerks_.Size() == 0)
			{
				return false;
			}
			dstChip_.state_ = MapChip.STATE_COUNTER;
			dstChip_.frame_ = 0;
			RemoveScript(0);
			return true;
		}

		/// <summary>Walks straight on the way it faces, at speed script[2], for script[1] steps.</summary>
		public void ScriptFreeWalk()
		{
			int[] script = script_[0];
			int[] v = Character.ROUTE_VECTOR[direction_];
			Move(x_, y_, x_ + v[0] * 100, y_ + v[1] * 100, script[2]);
			if (--script[1] <= 0)
			{
				RemoveScript(0);
			}
		}

		/// <summary>The entrance of the floor, or of the street floor when the floor has none.</summary>
		public MapChip GetNearEntrance(int floor)
		{
			MapChip entrance = apdat_.map_[floor].entrance_;
			return entrance != null ? entrance : apdat_.map_[Map.STREET_FLOOR].entrance_;
		}

		/// <summary>
		/// The garbage {x, y} nearest to the person, if a route leads there, else null; with queue the
		/// walk there, the cleaning and the pickup are queued, then a look for the next piece.
		/// </summary>
		public int[] WalkToGarbage(Map map, bool queue)
		{
			int[] nearest = null;
			float best = float.MaxValue;
			for (int i = 0; i < map.garbages_.Size(); i++)
			{
				int[] garbage = (int[])map.garbages_.ElementAt(i);
				float d = (garbage[0] - x_) * (garbage[0] - x_) + (garbage[1] - y_) * (garbage[1] - y_);
				if (d < best)
				{
					best = d;
					nearest = garbage;
				}
			}
			if (nearest == null || !SearchRoute(map.route_.GetNearRouteNode((int)x_, (int)y_, false), map.route_.GetNearRouteNode(nearest[0], nearest[1], true)))
			{
				return null;
			}
			dstGarbage_ = nearest;
			if (queue)
			{
				AddScript(16, 34);
				AddScript(1, ACCEL_MID);
				AddScript(0, 30, 0);
				AddScript(24, nearest[0], nearest[1]);
				AddScript(30);
			}
			return nearest;
		}

		public void ClearPassChip()
		{
			passChips_.RemoveAllElements();
		}

		/// <summary>A clerk comes in from a home of the charge floor after wait steps, with a bow at the door when greet.</summary>
		public void AddCommandShopInClerk(int wait, bool greet)
		{
			if (state_ != STATE_OUT && state_ != 0)
			{
				return;
			}
			Appear(chargeFloor_);
			ClearScript();
			AddScript(0, wait, 0);
			if (greet)
			{
				AddScript(16, 25);
				AddScript(0, 20, 0);
			}
			AddScript(3);
		}

		/// <summary>Places the person, empty-handed, at a home of a floor: a street end, or the stairs.</summary>
		public void Appear(int floor)
		{
			floor_ = floor;
			MapChip[] homes = apdat_.map_[floor].homes_;
			current_ = homes[Random(homes.Length)].points_[0];
			x_ = current_.x_;
			y_ = current_.y_;
			dstChip_ = null;
			hand_ = -1;
		}

		/// <summary>The clerk leaves its post and walks home; one not yet in the shop is gone at once.</summary>
		public void AddCommandShopOutClerk()
		{
			CancelCounterClerk();
			CancelMoveRoute();
			ClearScript();
			if (!inShop_)
			{
				ChangeState(STATE_OUT);
				return;
			}
			GoHome();
		}

		/// <summary>
		/// At closing, a customer who has not reached the till of a register puts the pieces taken
		/// back in the stock of their racks and walks home; one at the till, or past it, goes on.
		/// </summary>
		public void AddCommandShopOutCustomer()
		{
			bool queue = false;
			for (int i = 0; i < scriptLength_; i++)
			{
				queue |= script_[i][0] == 9;
			}
			for (int i = 0; i < historyChip_.Size(); i++)
			{
				if (!queue && ((MapChip)historyChip_.ElementAt(i)).IsCounter())
				{
					return;
				}
			}
			for (int i = 0; i < basket_.Size(); i++)
			{
				BasketItem item = (BasketItem)basket_.ElementAt(i);
				for (int j = 0; j < historyChip_.Size(); j++)
				{
					MapChip rack = (MapChip)historyChip_.ElementAt(j);
					if (rack.cloth_ == item.cloth_)
					{
						rack.warehouse_ += item.count_;
						break;
					}
				}
			}
			basket_.RemoveAllElements();
			if (dstChip_ != null)
			{
				dstChip_.DeQueue(this);
			}
			CancelMoveRoute();
			ClearScript();
			AddScript(3);
		}

		/// <summary>The clerk stops serving the register it stands at.</summary>
		public void CancelCounterClerk()
		{
			if (dstChip_ != null)
			{
				dstChip_.clerks_.RemoveElement(this);
			}
		}

		/// <summary>Drops the route; the person stays where it stands.</summary>
		public void CancelMoveRoute()
		{
			route_.RemoveAllElements();
			next_ = null;
			to_ = null;
		}

		/// <summary>Shows balloon id for frames steps, after wait steps.</summary>
		public void SetFukidashi(int id, int frames, int wait)
		{
			fukidashiNext_ = id;
			fukidashiWait_ = wait;
			fukidashiFrame_ = frames;
			if (wait <= 0)
			{
				fukidashi_ = id;
			}
		}

		/// <summary>Counts the balloon's wait, then its steps, down; clear ends it at once.</summary>
		public void UpdateFukidashi(bool clear)
		{
			if (fukidashiWait_ > 0 && !clear)
			{
				if (--fukidashiWait_ == 0)
				{
					fukidashi_ = fukidashiNext_;
				}
			}
			else if (clear || --fukidashiFrame_ <= 0)
			{
				fukidashi_ = -1;
				fukidashiWait_ = 0;
			}
		}

		/// <summary>Shows effect id (EFFECT_FRAME) for frames steps, after wait steps.</summary>
		public void SetEffect(int id, int wait, int frames)
		{
			effect_ = new int[] { id, wait, frames };
		}

		/// <summary>Counts the effect's wait, then its steps, down; clear ends it at once.</summary>
		public void UpdateEffect(bool clear)
		{
			if (effect_[0] == int.MaxValue)
			{
				return;
			}
			if (effect_[1] > 0 && !clear)
			{
				effect_[1]--;
			}
			else if (clear || --effect_[2] <= 0)
			{
				effect_[0] = int.MaxValue;
			}
		}

		/// <summary>The effect, once its wait is over, and the balloon over the head.</summary>
		public void DrawEffect(Graphics g, int x, int y)
		{
			if (effect_[0] != int.MaxValue && effect_[1] <= 0)
			{
				apdat_.resCom_.seb[SEB_EFFECT].DrawFrame(g, x, y - 30, apdat_.resCom_.img, (frame_ / 4) % 2, effect_[0]);
			}
			if (fukidashi_ != -1)
			{
				apdat_.resCom_.seb[SEB_FUKIDASHI].DrawFrame(g, x, y - 23, apdat_.resCom_.img, fukidashi_, -1);
			}
		}

		/// <summary>A bow: the head dips 1 px, then 2 px with the second upper-body pose, then rises.</summary>
		public void DrawOzigi(Graphics g, int x, int y, int img_body_lower, int img_body_upper, int img_head, int seb_hand, int direction, int frame)
		{
			int dip = (frame < 4 || (frame >= 20 && frame < 24)) ? 1 : (frame < 20 ? 2 : 0);
			DrawBody(g, x, y, img_body_lower, img_body_upper, img_head, direction, Character.SEB_BODY_UPPER_MOVE00, Character.SEB_BODY_MOVE_CLERK, dip / 2, dip);
		}

		/// <summary>Working on a fixture: the arms move every 4 steps.</summary>
		public void DrawRepair(Graphics g, int x, int y, int img_body_lower, int img_body_upper, int img_head, int seb_hand, int direction, int frame)
		{
			DrawBody(g, x, y, img_body_lower, img_body_upper, img_head, direction, Character.SEB_BODY_UPPER_SHAKE, Character.SEB_BODY_SHAKE_CLERK, (frame / 4) % 2, (frame / 4) % 2);
		}

		/// <summary>Building: the repair work at half its pace.</summary>
		public void DrawBuild(Graphics g, int x, int y, int img_body_lower, int img_body_upper, int img_head, int seb_hand, int direction, int frame)
		{
			DrawRepair(g, x, y, img_body_lower, img_body_upper, img_head, seb_hand, direction, frame / 2);
		}

		/// <summary>Seated: the figure 3 px lower.</summary>
		public void DrawSit(Graphics g, int x, int y, int img_body_lower, int img_body_upper, int img_head, int seb_hand, int direction, int frame)
		{
			DrawBody(g, x, y + 3, img_body_lower, img_body_upper, img_head, direction, Character.SEB_BODY_UPPER_MOVE00, Character.SEB_BODY_MOVE_CLERK, 0, 0);
		}

		/// <summary>Thinking up an idea, seated; with fukidasi the idea balloon (frame imgNum) bobs over the head.</summary>
		public void DrawIdeaMaking(Graphics g, int x, int y, int img_body_lower, int img_body_upper, int img_head, int imgNum, int frame, bool fukidasi)
		{
			DrawSit(g, x, y, img_body_lower, img_body_upper, img_head, -1, direction_, frame);
			if (fukidasi)
			{
				apdat_.resCom_.seb[SEB_FUKIDASHI].DrawFrame(g, x, y - 26 - (frame / 8) % 2, apdat_.resCom_.img, imgNum, -1);
			}
		}

		/// <summary>The lower body (not for clerks) standing, the upper body sheet (clerkSeb for clerks) at a frame, the head dy px lower.</summary>
		private void DrawBody(Graphics g, int x, int y, int lower, int upper, int head, int direction, int[] upperSeb, int[] clerkSeb, int upperFrame, int dy)
		{
			if (type_ != TYPE_CLERK)
			{
				apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[Character.SEB_BODY_LOWER_MOVE[direction]], apdat_.resBodyLower_.img[lower], 0);
			}
			apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[(type_ == TYPE_CLERK ? clerkSeb : upperSeb)[direction]], apdat_.resBodyUpper_.img[upper], upperFrame);
			apdat_.DrawSeb(g, x, y + dy, apdat_.resHead_.seb[Character.SEB_HEAD_MOVE[direction]], apdat_.resHead_.img[head], 0);
		}

		private static int Random(int n)
		{
			return JMath.Abs(random_.NextInt() % n);
		}

		/// <summary>A random character of a type.</summary>
		private static Character RandomCharacter(int type)
		{
			Character[] all = apdat_.characters_;
			int start = Random(all.Length);
			for (int i = 0; i < all.Length; i++)
			{
				if (all[(start + i) % all.Length].type_ == type)
				{
					return all[(start + i) % all.Length];
				}
			}
			return all[start];
		}
	}
}

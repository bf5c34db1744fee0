using bririlin.unity.ui;
using data;
using game;
using java.util;

namespace main
{
	public partial class AppData
	{
		/// <summary>Sprites of the floors' fixtures and of the people's bodies (Character.SEB_*), by outfit image.</summary>
		public ResourceManager resChip_ = new ResourceManager(128, 16), resBodyLower_ = new ResourceManager(4, 16), resBodyUpper_ = new ResourceManager(28, 16), resHead_ = new ResourceManager(20, 16);

		/// <summary>Draws a frame of a sheet with the sprites cut from img (a body part in an outfit).</summary>
		public void DrawSeb(Graphics g, int x, int y, Seb seb, Image img, int frame)
		{
			int[] s = seb.GetSprite(frame, 0);
			g.DrawImage(img, x + s[6], y + s[7], s[2], s[3], s[4], s[5]);
		}

		/// <summary>A cloth icon and the count bought, over a paying customer.</summary>
		public void DrawNumPayImage(Graphics g, int count, int icon, int x, int y, int a, int anchor)
		{
			resCom_.seb[23].DrawFrame(g, x, y, resCom_.img, icon, -1);
			DrawNumImage(g, resNum_, 1, int.MaxValue, count, int.MaxValue, x + 16, y, a, anchor);
		}

		/// <summary>Cleanliness (0-100) of the floor in view.</summary>
		public int GetCleanlinessValue()
		{
			return cleanliness_[floor_];
		}

		public void SetCleanlinessValue(int value)
		{
			cleanliness_[floor_] = System.Math.Max(0, System.Math.Min(100, value));
		}

		public void AddCleanlinessValue(int value)
		{
			SetCleanlinessValue(GetCleanlinessValue() + value);
		}

		/// <summary>Garbage on the shop's floors.</summary>
		public int GetGarbageCount()
		{
			int count = 0;
			for (int i = 0; i < map_.Length; i++)
			{
				if (map_[i].enable_)
				{
					count += map_[i].GetGarbageCount();
				}
			}
			return count;
		}

		/// <summary>Cleaning is over: every floor without garbage is spotless.</summary>
		public void FinishCleaning()
		{
			for (int i = 0; i < map_.Length; i++)
			{
				if (map_[i].GetGarbageCount() == 0)
				{
					cleanliness_[i] = 100;
				}
			}
		}

		/// <summary>Cleanliness a piece of garbage picked up adds besides 4: a tenth of the clerks' average repair.</summary>
		public int GetBonusClean()
		{
			return clerkParamAverage_[2] / 10;
		}

		/// <summary>This month's economy: 0 bad, 1 normal, 2 good.</summary>
		public int GetEconomy()
		{
			return economies_[save_.ints[5]];
		}

		/// <summary>Earns money, booked as this year's income of an account (save_.lngs[6 + account]).</summary>
		public void AddMoney(int account, long amount)
		{
			save_.lngs[0] += amount;
			save_.lngs[6 + account] += amount;
		}

		/// <summary>Queues a popup about a character, with frame 0 of resCom_ sheet icon, shown for frames steps.</summary>
		public void AddPopupCharacter(string text, int charaId, int icon, int frames)
		{
			AddPopup(new Popup { text_ = text, chara_ = charaId, icon_ = icon, iconFrame_ = 0, frameEnd_ = frames });
		}

		public void RemoveHuman(Human human)
		{
			allHumans_.RemoveElement(human);
		}

		/// <summary>
		/// A visitor not in the shop yet comes in as a customer: along the street of the street floor,
		/// or up the stairs of another open floor that a finished passage (plan kind 3) leads to or
		/// the elevator serves, each of these floors as likely.
		/// </summary>
		public void AddCustomer()
		{
			int n = visitorList_.Size();
			int start = n > 0 ? RandomInt(n) : 0;
			for (int i = 0; i < n; i++)
			{
				Character chara = (Character)visitorList_.ElementAt((start + i) % n);
				if (chara.refCount_ > 0)
				{
					continue;
				}
				chara.UpRefCount();
				chara.visitCount_++;
				chara.visible_ = true;
				Human human = new Human(chara);
				human.Appear(GetVisitFloor());
				// On arrival: whether the visit brings one of the customer's coordinate requests.
				human.AddScript(34);
				human.AddScript(3);
				customers_.AddElement(human);
				AddHuman(human);
				return;
			}
		}

		private int GetVisitFloor()
		{
			Vector floors = new Vector();
			for (int f = 0; f < FLOOR_NUM; f++)
			{
				bool passage = false;
				foreach (RequestData r in requestData_)
				{
					passage |= r.type_ == 3 && r.state_ == 3 && r.GetFloor() == f;
				}
				if (f == Map.STREET_FLOOR || map_[f].enable_ && (passage || elevator_ != null && elevator_.IsServing(f)))
				{
					floors.AddElement(f);
				}
			}
			return (int)floors.ElementAt(RandomInt(floors.Size()));
		}
	}
}

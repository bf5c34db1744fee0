/*
 * Runs the character's command queue script_, whose head entry is an int array with the command
 * code in element 0 and its arguments after it. Commands that finish at once remove themselves and
 * let the loop go on to the next entry in the same call, while timed ones such as waiting, walking
 * and route following break out and resume on a later call. Many commands queue further commands
 * through AddScript or InsertScript, so one command can chain into the next. GameForm.errFunc_ and
 * errLine_ are rewritten at each step, so they hold the last point reached.
 */
using bririlin.unity.util;
using System;

using java.lang;
using java.util;

using data;
using main;
using form;

namespace game
{
	/// <summary>
	/// 人間クラス
	/// </summary>
	public partial class Human
	{
		/// <summary>
		/// スクリプト
		/// </summary>
		public void Script()
		{
			GameForm.errFunc_ = 1700;
			GameForm.errLine_ = 10;
			int error_cnt = 0;
			GameForm.errLine_ = 20;
			// Each pass handles only the head entry; a branch either breaks out or loops again,
			// and any branch that leaves the head in place without breaking would repeat it in
			// this same call.
			while (scriptLength_ > 0)
			{
				GameForm.errLine_ = 30;
				error_cnt++;
				int[] script = this.script_[0];
				GameForm.errLine_ = 40;
				// 待機
				if (script[0] == 0)
				{
					GameForm.errLine_ = EFFECT_SATISFACTION_FRAME;
					// 行動パターンが待機モーション
					if (script[2] == 1)
					{
						// With pattern 1 the frame counter is held at zero for the whole wait.
						this.frame_ = 0;
					}
					// script[1] is decremented inside the queued array itself, so the countdown
					// carries over between calls: a wait of 3 breaks on two calls and on the third
					// removes itself and runs the next command at once.
					script[1]--;
					// 時間経過したらスクリプト処理は次に進む
					if (script[1] <= 0)
					{
						this.RemoveScript(0);
						continue;
					}
					break;
				}
				// 移動
				else if (script[0] == 2)
				{
					GameForm.errLine_ = 60;
					// 速さに対しフレームと距離が比例ではないので、距離が1px誤差がおきる可能性がある。
					bool end = this.Move(this.x_, this.y_, this.next_.x_, this.next_.y_, chara_.GetWalkSpeed());
					if (end)
					{
						GameForm.errLine_ = 70;
						this.current_ = this.next_;
						// route_ is consumed from its end: the reached node is removed and the new
						// LastElement becomes the next target.
						this.route_.RemoveElement(this.current_);
						// While nodes remain, this command stays at the head and walking continues
						// on the next call; an empty route ends the walk in state 0.
						if (this.route_.Size() == 0)
						{
							this.ChangeState(0);
							this.RemoveScript(0);
						}
						else
						{
							this.next_ = (RouteNode)this.route_.LastElement();
						}
						GameForm.errLine_ = 80;
					}
					GameForm.errLine_ = 90;
					break;
				}
				// 次の目的地決定
				else if (script[0] == 3)
				{
					GameForm.errLine_ = 100;
					bool search = this.ScriptSearchRoute();
					// 経路検索失敗
					// スクリプトの先頭へ戻り再実行。先頭が検索なら検索をやり直す。
					if (!search)
					{
						GameForm.errLine_ = 110;
						this.ClearPassChip();
						this.failureSearchCount_++;
						GameForm.errLine_ = 120;
					}
					else
					{
						GameForm.errLine_ = 130;
						// エフェクト 目的地検索時に吹き出し表示期間でなければ検索
						if (this.type_ == 0 && this.effect_[0] == int.MaxValue)
						{
							if (this.chara_.request_ != null)
							{
								// Taking the absolute value and then modulo 2 gives 0 or 1, a
								// 50/50 choice between queuing balloon command 21 and showing
								// balloon 96 directly.
								int r = JMath.Abs(random_.NextInt()) % 2;
								if (r == 0)
								{
									this.InsertScript(21, 4, 0);
								}
								else
								{
									this.SetFukidashi(96, 20, 0);
								}
							}
							if (this.chara_.GetSoul(true) > 80)
							{
								this.InsertScript(21, 5, 0);
							}
						}
						GameForm.errLine_ = 140;
					}
					GameForm.errLine_ = 150;
					break;
				}
				// 外の出口へ向かう
				else if (script[0] == 5)
				{
					GameForm.errLine_ = 160;
					MapChip chip = this.GetNearEntrance(this.floor_);
					// The modulo is taken before Abs, so the index stays between 0 and Length-1;
					// for 4 entrances a raw value of -7 gives -3, then 3.
					int exit = JMath.Abs(random_.NextInt() % apdat_.map_[chip.map_.floor_].outSideEntrancePoints_.Length);
					RouteNode eto = apdat_.map_[chip.map_.floor_].outSideEntrancePoints_[exit];
					GameForm.errLine_ = 170;
					bool search = this.SearchRoute(this.current_, eto);
					if (search)
					{
						this.dstChip_ = chip;
						this.RemoveScript(0);
						// Below y 240 the character is shifted 5 px along ROUTE_VECTOR[0] and a
						// straight move back to the current node is put in front, so it walks onto
						// the route from there.
						if (this.y_ > 240)
						{
							this.direction_ = 0;
							this.Insert_script(14, this.current_.x_, this.current_.y_, this.chara_.GetWalkSpeed(), 0);
							this.x_ += data.Character.ROUTE_VECTOR[this.direction_][0] * 5;
							this.y_ += data.Character.ROUTE_VECTOR[this.direction_][1] * 5;
						}
					}
					// If no route is found the command stays at the head and a new random exit is
					// tried on the next call.
					GameForm.errLine_ = 180;
					break;
				}
				// 通行ルートへ移動
				else if (script[0] == 4)
				{
					GameForm.errLine_ = 190;
					// Route entries are stored end first, so the vector's last element is the
					// start and its first the goal; the character is placed on the start before
					// the search.
					this.current_ = null;
					int route = JMath.Abs(random_.NextInt() % apdat_.map_[this.floor_].passerRoute_.Length);
					GameForm.errLine_ = 195;
					RouteNode sto = (RouteNode)apdat_.map_[this.floor_].passerRoute_[route].LastElement();
					GameForm.errLine_ = 200;
					RouteNode eto = (RouteNode)apdat_.map_[this.floor_].passerRoute_[route].FirstElement();
					GameForm.errLine_ = 205;
					this.x_ = sto.x_;
					this.y_ = sto.y_;
					bool search = this.SearchRoute(sto, eto);
					if (search)
					{
						this.ChangeState(2);
						if (this.y_ > 240)
						{
							this.direction_ = 0;
							this.Insert_script(14, this.current_.x_, this.current_.y_, this.chara_.GetWalkSpeed(), 1);
							this.x_ += data.Character.ROUTE_VECTOR[this.direction_][0] * 5;
							this.y_ += data.Character.ROUTE_VECTOR[this.direction_][1] * 5;
						}
					}
					// Unlike command 5, this command is dropped whether or not the search
					// succeeded.
					this.RemoveScript(0);
					GameForm.errLine_ = 210;
					break;
				}
				// ルートを進む
				else if (script[0] == 1)
				{
					GameForm.errLine_ = 220;
					// script[1] is the speed passed in by the queuing code, such as GetWalkSpeed()
					// or ACCEL_MID.
					this.ScriptMoveRoute(script[1]);
					GameForm.errLine_ = 230;
					break;
				}
				// エレベータのルート変更
				else if (script[0] == 8)
				{
					GameForm.errLine_ = 240;
					RouteNode eleFrom = this.current_;
					RouteNode eleTo = null;
					// Each branch links two nodes; the loop takes the end that is not the current
					// node and stops at the first one of type 2 or 3 whose type differs from the
					// current node's.
					for (int j = 0; j < eleFrom.branches_.Length; j++)
					{
						RouteBranch eleBranch = eleFrom.branches_[j];
						RouteNode eleBranchNode;
						if (eleBranch.nodes_[0] == eleFrom)
						{
							eleBranchNode = eleBranch.nodes_[1];
						}
						else
						{
							eleBranchNode = eleBranch.nodes_[0];
						}
						if (eleBranchNode.type_ == 3 || eleBranchNode.type_ == 2)
						{
							if (eleFrom.type_ != eleBranchNode.type_)
							{
								eleTo = eleBranchNode;
								break;
							}
						}
					}
					// The route is replaced by that single node, and to_ and next_ both point at
					// it.
					route_.RemoveAllElements();
					route_.AddElement(eleTo);

					this.to_ = eleTo;
					this.next_ = eleTo;
					this.RemoveScript(0);
					this.ChangeState(2);
					GameForm.errLine_ = 250;
				}
				// 待機列へ移動完了までホールド
				else if (script[0] == 9)
				{
					GameForm.errLine_ = 260;
					// ScriptWaitQueue reports whether the hold is over; until then the loop stops
					// and the check repeats on the next call.
					bool end = this.ScriptWaitQueue();
					if (!end)
					{
						break;
					}
				}
				// 待機列へ並ぶ
				else if (script[0] == 10)
				{
					GameForm.errLine_ = 270;
					if (this.dstChip_ != null)
					{
						GameForm.errLine_ = 280;
						// The queue slot is the index of the destination node to_ within the
						// chip's points.
						int n = this.dstChip_.GetPointIndex(to_);
						this.dstChip_.InQueue(n, this);
						this.RemoveScript(0);
						GameForm.errLine_ = 290;
					}
					else
					{
						GameForm.errLine_ = 300;
						// Without a destination chip the whole queue is reset to a fresh
						// destination search.
						this.ClearScript();
						this.AddScript(3);
						GameForm.errLine_ = 310;
					}
					GameForm.errLine_ = 320;
				}
				// 利用チップを使う
				else if (script[0] == 11)
				{
					GameForm.errLine_ = 330;
					// The chip's use event fires only when Check(0) fails and the chip model
					// records this character's id; the character leaves the chip's queue in every
					// case.
					if (!dstChip_.model_.Check(0) && dstChip_.model_.charaId_ == chara_.id_)
					{
						dstChip_.model_.ExecEventCharacterUse();
					}
					this.dstChip_.DeQueue(this);
					this.RemoveScript(0);
					GameForm.errLine_ = 340;
				}
				// チップ利用クローゼットチェック
				else if (script[0] == 13)
				{
					GameForm.errLine_ = 350;
					data.ChipModel model = dstChip_.model_;
					// クローゼットなら
					if (model.buildCategory_ == 0)
					{
						GameForm.errLine_ = 360;
						// The purchase is worked out only when frame_ is 0; later calls only wait
						// for the browsing time to pass.
						if (this.frame_ == 0)
						{
							GameForm.errLine_ = 370;
							if (dstChip_.itemCount_ == 0)
							{
								GameForm.errLine_ = 380;
								// An empty closet shows balloon 97 and replaces the queue with
								// leaving the chip (11) and a new destination search (3).
								this.SetFukidashi(97, 20, 0);
								this.ChangeState(2);
								this.ClearScript();
								this.AddScript(11);
								this.AddScript(3);
								GameForm.errLine_ = 390;
							}
							else
							{
								GameForm.errLine_ = 400;
								int compBase = apdat_.GetCleanlinessValue();
								// Cleanliness is clamped to at least 1 because it scales buyProb
								// below.
								if (compBase <= 0)
								{
									compBase = 1;
								}
								int economy = apdat_.GetEconomy();
								int buyProb = 0;
								// Appeal 250 gives 251/100+1 = 3 and compatibility 99 gives
								// 100/100+1 = 2; with assets 3 and economy 2 the sum is 10, and at
								// cleanliness 50 it scales to 10*50/100 = 5.
								buyProb += ((dstChip_.GetAppeal(true) + 1) / 100 + 1);
								buyProb += ((dstChip_.GetCompatibility(chara_.clientele_, true) + 1) / 100 + 1);
								buyProb += chara_.GetAssets(true);
								if (economy == 2)
								{
									buyProb += 2;
								}
								else if (economy == 0)
								{
									buyProb += 1;
								}
								buyProb = ((buyProb * compBase) / 100);
								// buyProb is kept at 1 or more so the modulo below never divides
								// by zero.
								if (buyProb <= 0)
								{
									buyProb = 1;
								}
								// The basket bonus is added after the cleanliness scaling, so it
								// is not reduced by it, and it is capped at 2: with 5 basket
								// entries, 5 becomes 7.
								if (this.basket_.Size() > 0)
								{
									int bonus = this.basket_.Size();
									if (bonus > 2)
									{
										bonus = 2;
									}
									buyProb += bonus;
								}

								// With buyProb 7 this yields 1 to 7 items; each clerk on the floor
								// widens it by a further 1 to clerk-count items.
								int buyCount = JMath.Abs(random_.NextInt() % buyProb) + 1;
								if (apdat_.clerks_[this.floor_].Length > 0)
								{
									buyCount += JMath.Abs(random_.NextInt() % apdat_.clerks_[this.floor_].Length) + 1;
								}
								// The count is then capped at the closet's remaining stock.
								if (buyCount > dstChip_.itemCount_)
								{
									buyCount = dstChip_.itemCount_;
								}
								int price = dstChip_.GetPrice(true);

								// Purchase history, stock and basket all use the same count and
								// price.
								chara_.UpdatePurchaseHistory(dstChip_.cloth_, buyCount, price);
								dstChip_.SubItemCount(buyCount);
								this.basket_.AddElement(new BasketItem(dstChip_.cloth_, buyCount, price));
								hand_ = SCR_CLEANER;
								GameForm.errLine_ = 410;
							}
							GameForm.errLine_ = 420;
						}
						else
						{
							GameForm.errLine_ = 430;
							BasketItem item = (BasketItem)basket_.LastElement();
							// Browsing time grows with the last basket entry's count: 3 items give
							// 3*6+20 = 38, and the character moves on once frame_ passes it.
							int time = item.count_ * 6 + 20;
							if (frame_ > time)
							{
								this.ChangeState(2);
								this.RemoveScript(0);
								this.AddScript(11);
								this.AddScript(3);
							}
							GameForm.errLine_ = 440;
						}
						GameForm.errLine_ = 450;
					}
					else
					{
						GameForm.errLine_ = 460;
						// A non-closet chip skips buying and goes straight to leaving it and
						// searching a new destination.
						ClearScript();
						AddScript(11);
						AddScript(3);
						GameForm.errLine_ = 470;
					}
					GameForm.errLine_ = 480;
					break;
				}
				// 自宅へ帰る
				else if (script[0] == 7)
				{
					GameForm.errLine_ = 490;
					MapChip chip;
					RouteNode eto;
					// A home on the current floor and one of its points are picked at random; if
					// no route is found the command stays and a new pick is tried on the next
					// call.
					int home = JMath.Abs(random_.NextInt() % apdat_.map_[this.floor_].homes_.Length);
					chip = apdat_.map_[this.floor_].homes_[home];
					int homePoint = JMath.Abs(random_.NextInt() % chip.points_.Length);
					eto = chip.points_[homePoint];
					bool search = SearchRoute(current_, eto);

					if (search)
					{
						GameForm.errLine_ = 500;
						dstChip_ = chip;
						this.ChangeState(2);
						this.RemoveScript(0);
						// In weather 3 the hand value is set by gender just as the walk home
						// begins.
						if (apdat_.GetWeather() == 3)
						{
							if (this.chara_.gender_ == 0)
							{
								this.hand_ = 111;
							}
							else
							{
								this.hand_ = 110;
							}
						}
						GameForm.errLine_ = 510;
					}
					GameForm.errLine_ = 520;
					break;
				}
				// ポイントへ移動 (直進する)
				else if (script[0] == 14)
				{
					GameForm.errLine_ = 530;
					// script[1] and script[2] are the target point and script[3] the speed given
					// to Move; on arrival the next command runs in the same call.
					int accel = script[3];
					if (this.Move(this.x_, this.y_, script[1], script[2], accel))
					{
						this.RemoveScript(0);
						GameForm.errLine_ = 540;
						continue;
					}
					GameForm.errLine_ = 550;
					break;
				}
				// 方向指定
				else if (script[0] == SCR_ROTATE)
				{
					GameForm.errLine_ = 560;
					// script[2] counts down in place and the direction is applied when it reaches
					// 0: a value of 2 breaks once and turns on the second call.
					script[2]--;
					if (script[2] > 0)
					{
						GameForm.errLine_ = 570;
						break;
					}
					this.direction_ = script[1];
					this.RemoveScript(0);
					GameForm.errLine_ = 580;
					break;
				}
				// 状態変更
				else if (script[0] == 16)
				{
					GameForm.errLine_ = 590;
					this.ChangeState(script[1]);
					this.RemoveScript(0);
					GameForm.errLine_ = 600;
				}
				// 向きを即座に変更
				else if (script[0] == 17)
				{
					GameForm.errLine_ = 610;
					this.direction_ = script[1];
					this.RemoveScript(0);
					GameForm.errLine_ = 620;
					continue;
				}
				// 対象階のゴミを取りに行く
				else if (script[0] == 18)
				{
					GameForm.errLine_ = 630;
					Map map = apdat_.map_[floor_];
					// Clears the garbage data of the current floor, then checks every enabled
					// floor for garbage still present.
					map.ClearGarbage();
					this.RemoveScript(0);
					GameForm.errLine_ = 640;

					bool garbage = false;
					for (int j = 0; j < apdat_.map_.Length; j++)
					{
						if (!apdat_.map_[j].enable_)
						{
							continue;
						}
						if (apdat_.map_[j].GetGarbageCount() > 0)
						{
							garbage = true;
							break;
						}
					}
					GameForm.errLine_ = 650;
					// Cleaning ends when no enabled floor has garbage or cleanliness is already 99
					// or more.
					if (!garbage || apdat_.GetCleanlinessValue() >= 99)
					{
						apdat_.FinishCleaning();
					}
					GameForm.errLine_ = 660;
					continue;
				}
				// 掃除する
				else if (script[0] == SCR_CLEANER)
				{
					GameForm.errLine_ = 670;
					Map map = apdat_.map_[floor_];
					// The missing cleanliness is shared across all garbage: at 60 with 4 pieces,
					// 40/4 = 10 is added; with one piece or none it jumps to 100.
					int garbageCount = apdat_.GetGarbageCount();
					int clean = 100 - apdat_.GetCleanlinessValue();
					if (garbageCount <= 1)
					{
						apdat_.SetCleanlinessValue(100);
					}
					else
					{
						clean = (clean / garbageCount);
						apdat_.AddCleanlinessValue(clean);
					}
					// Only the garbage at the character's own position on its floor is removed.
					map.RemoveGarbage((int)this.x_, (int)this.y_);
					dstGarbage_ = null;
					this.RemoveScript(0);
					GameForm.errLine_ = 680;
					continue;
				}
				// 経路の終端に到着後、消滅する
				else if (script[0] == 20)
				{
					GameForm.errLine_ = 690;
					RemoveScript(0);
					// The command is removed first so the moves added below run next, from the
					// head.
					int time = apdat_.GetTime();
					// Game time is in seconds, so time / 3600 is the hour.
					int hour = time / 3600;

					// 利用履歴なしで20時以降なら不満を出す
					if (historyChip_.Size() == 0 && hour >= 20)
					{
						InsertScript(22, 105, 20, 0, 0);
					}
					// Facing 2 walks 240 px left and 120 px down, facing 0 walks the mirror way,
					// and both end in state 0; any other facing walks home along a route.
					if (direction_ == 2) // 左
					{
						int toX = ((int)x_ - 240);
						int toY = ((int)y_ + (120));
						AddScript(14, toX, toY, chara_.GetWalkSpeed());
						AddScript(16, 0);
					}
					else if (direction_ == 0)
					{
						int toX = ((int)x_ + 240);
						int toY = ((int)y_ - 120);
						AddScript(14, toX, toY, chara_.GetWalkSpeed());
						AddScript(16, 0);
					}
					else
					{
						AddScript(7);
						AddScript(1, chara_.GetWalkSpeed());
					}
					GameForm.errLine_ = 700;
					continue;
				}
				// 吹き出しを出す
				else if (script[0] == 21)
				{
					GameForm.errLine_ = 710;
					// The effect length is looked up in EFFECT_FRAME by the effect index in
					// script[1].
					SetEffect(script[1], script[2], EFFECT_FRAME[script[1]]);
					RemoveScript(0);
					GameForm.errLine_ = 720;
					continue;
				}
				// 感情吹き出しを出す
				else if (script[0] == 22)
				{
					GameForm.errLine_ = 730;
					SetFukidashi(script[1], script[2], script[3]);
					RemoveScript(0);
					GameForm.errLine_ = 740;
					continue;
				}
				// アイテムの売り切れ数計算
				else if (script[0] == 23)
				{
					GameForm.errLine_ = 750;
					// percent is 100 plus the shop price setting. With a setting of 20, a sale of 1000
					// books 1200.
					int percent = 100 + AppData.SHOP_SETTING_PRICE[apdat_.save_.ints[40]];
					long sales = (script[1] * percent) / 100;

					dstChip_.UpdateSales((int)sales);
					int target = 0;
					// The money account is 3 for model 27 or category 2, 2 for category 1 and 0
					// otherwise; the same sales value is also added to save_.lngs[5].
					if (dstChip_.model_.id_ == 27)
					{
						target = 3;
					}
					else if (dstChip_.model_.buildCategory_ == 2)
					{
						target = 3;
					}
					else if (dstChip_.model_.buildCategory_ == 1)
					{
						target = 2;
					}
					apdat_.AddMoney(target, sales);
					apdat_.save_.lngs[5] += sales;
					RemoveScript(0);
					GameForm.errLine_ = 760;
					continue;
				}

				// ゴミ箱のゴミを削除
				else if (script[0] == 24)
				{
					GameForm.errLine_ = 770;
					// The garbage count is read before removal, so the cap below applies when
					// garbage existed at that moment.
					int garbageCount = apdat_.GetGarbageCount();
					apdat_.map_[this.floor_].RemoveGarbage(script[1], script[2]);

					int cleanGain = 4;
					cleanGain += apdat_.GetBonusClean();
					cleanGain += chara_.GetTalentBonusValue(0);

					int cleanliness = apdat_.GetCleanlinessValue();
					// The gain is 4 plus the shop and talent bonuses: at 97 with a gain of 5 and
					// garbage present, cleanliness stops at 99 instead of 100.
					if (cleanliness + cleanGain >= 100 && garbageCount > 0)
					{
						apdat_.SetCleanlinessValue(99); // カウンターサブイベントを起こせるよう残しておく
					}
					else
					{
						apdat_.AddCleanlinessValue(cleanGain);
					}
					dstGarbage_ = null;
					RemoveScript(0);
					GameForm.errLine_ = 780;
					continue;
				}

				// 目的地を用いない直進
				else if (script[0] == 25)
				{
					GameForm.errLine_ = 790;
					ScriptFreeWalk();
					GameForm.errLine_ = 800;
					break;
				}
				// 必ず通らなければならないチップ
				else if (script[0] == 26)
				{
					GameForm.errLine_ = 810;
					int floor = script[1];
					int x = script[2];
					int y = script[3];
					ClearPassChip();
					// chips_ is indexed by row then column, so y comes first; this chip replaces
					// any earlier pass chips.
					passChips_.AddElement(apdat_.map_[floor].chips_[y][x]);
					RemoveScript(0);
					GameForm.errLine_ = 820;
					continue;
				}
				// アイテムを授与
				else if (script[0] == 27)
				{
					GameForm.errLine_ = 830;
					// Event 58 receives the item index, the character id and the floor; this
					// command breaks, so the next one waits for the next call.
					apdat_.items_[script[1]].visible_ = true;
					apdat_.items_[script[1]].CountUp(1);
					apdat_.ExecEvent(58, null, new int[] { script[1], chara_.id_, floor_ });
					RemoveScript(0);
					GameForm.errLine_ = 840;
					break;
				}
				// アイテムを授与（初回のみ）
				else if (script[0] == 28)
				{
					GameForm.errLine_ = 850;
					apdat_.items_[script[1]].visible_ = true;
					apdat_.items_[script[1]].CountUp(1);
					// Same as command 27, but event 58 fires only if it has not already run.
					bool eventDone = apdat_.CheckAlreadyEvent(58);
					if (!eventDone)
					{
						apdat_.ExecEvent(58, null, new int[] { script[1], chara_.id_, floor_ });
					}
					RemoveScript(0);
					GameForm.errLine_ = 860;
					break;
				}
				// 服装変更
				else if (script[0] == 29)
				{
					GameForm.errLine_ = 870;
					// The clothing change is applied at once and subState_ marks it.
					bodyUpper_ = script[1];
					bodyLower_ = script[2];
					subState_ = SUB_STATE_CHANGE_CLOTH;
					RemoveScript(0);
					GameForm.errLine_ = 880;
					continue;
				}

				// 一番近いゴミにむかうスクリプトを追加
				else if (script[0] == 30)
				{
					GameForm.errLine_ = 890;
					int[] point = null;
					// The nearest garbage is sought only when the floor has some; a null result
					// also covers the no-garbage case.
					if (apdat_.map_[floor_].GetGarbageCount() > 0)
					{
						point = WalkToGarbage(apdat_.map_[floor_], true);
					}
					GameForm.errLine_ = 900;
					if (point == null)
					{
						RouteNode nto = apdat_.map_[floor_].route_.GetNearRouteNode((int)x_, (int)y_, false);
						RouteNode eto = apdat_.map_[floor_].counterBack_.points_[0];
						// The search runs from the route node nearest the character to the first
						// point behind the counter.
						bool search = SearchRoute(nto, eto);
						if (!search) // カウンター裏にいけない場合
						{
							AddScript(18);
							ChangeState(0);
						}
						else
						{
							// Command 18 is queued ahead of the walk, so the floor's garbage is
							// cleared before the character walks the found route at ACCEL_MID and
							// returns to state 0.
							AddScript(18);
							AddScript(1, ACCEL_MID);
							AddScript(16, 0);
						}
						RemoveScript(0);
						break;
					}
					RemoveScript(0);
					GameForm.errLine_ = 910;
					continue;
				}

				// 手を変更
				else if (script[0] == 31)
				{
					GameForm.errLine_ = 920;
					hand_ = script[1];
					RemoveScript(0);
					GameForm.errLine_ = 930;
					continue;
				}

				// 職業交換(昇進時)
				else if (script[0] == 32)
				{
					GameForm.errLine_ = 935;
					GameForm.errLine_ = 940;
					// Events 40 and 25 fire only on the first job change, and event 25 receives
					// the character id and script[1] to script[3].
					if (chara_.job_.changeJobCount_ == 1)
					{
						apdat_.ExecEvent(40);
						apdat_.ExecEvent(25, null, new int[] { chara_.id_, script[1], script[2], script[3] });
					}
					GameForm.errLine_ = 950;
					// The job's own event, if it has one (not -1), fires only once, with the
					// character's current head and body parts.
					if (chara_.job_.changeJobEvent_ > -1 && !apdat_.CheckAlreadyEvent(chara_.job_.changeJobEvent_))
					{
						apdat_.ExecEvent(chara_.job_.changeJobEvent_, null, new int[] { chara_.id_, this.head_, this.bodyLower_, this.bodyUpper_ });
					}
					GameForm.errLine_ = 960;
					// The popup text takes the full name and the job name, joined by a tab, as its
					// two placeholders.
					apdat_.AddPopupCharacter(StringUtil.Replace(MyFormBase.LT("<co=000080><0></co>が<1>に変更"), chara_.GetFullName() + "\t" + chara_.job_.name_), chara_.id_, 76, 80);
					RemoveScript(0);
					GameForm.errLine_ = 970;
				}
				// 職業交換(新規採用時及び日付更新)反転なしで着替える
				else if (script[0] == 33)
				{
					GameForm.errLine_ = 980;
					data.Job nextJob = apdat_.jobs_[script[1]];
					chara_.ChangeJob(nextJob);
					nextJob.visible_ = true;
					this.head_ = this.chara_.GetHead(false);

					// A job value of -1 keeps the current body part instead of replacing it.
					if (nextJob.bodyUpper_ != -1)
					{
						bodyUpper_ = nextJob.bodyUpper_;
					}
					if (nextJob.bodyLower_ != -1)
					{
						bodyLower_ = nextJob.bodyLower_;
					}
					subState_ = Human.SUB_STATE_CHANGE_JOB;


					RemoveScript(0);
					GameForm.errLine_ = 990;

				}

				// 特定条件でアイテムをあげるか判定
				else if (script[0] == 34)
				{
					GameForm.errLine_ = 1000;
					// Appear conditions of type 2 requests are checked against this character only
					// while save_.ints[53] is -1.
					if (apdat_.save_.ints[53] == -1)
					{
						for (int j = 0; j < apdat_.requestData_.Length; j++)
						{
							RequestData reqDat = apdat_.requestData_[j];
							if (reqDat.type_ != 2)
							{
								continue;
							}
							reqDat.CheckAppearCondition(chara_);
						}
					}
					RemoveScript(0);
					GameForm.errLine_ = 1010;
				}
				else
				{
					GameForm.errLine_ = 1020;
					// Any other command code empties the whole queue and ends processing for this
					// call.
					ClearScript();
					GameForm.errLine_ = 1030;
					break;
				}
				GameForm.errLine_ = 1040;
			}
			GameForm.errLine_ = 1050;
		}
	}
}

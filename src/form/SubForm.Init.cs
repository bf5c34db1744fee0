/*
 * Sets up one SubForm screen according to the mode held in type_. It first runs the base setup,
 * takes the shared AppData, Canvas and FormManager instances, and sets the soft-key labels from
 * configData_. It then branches on type_ to build that mode's state: menu entries and "new" badge
 * flags, report scores, sorted build lists, a paged cloth grid, and clerk, customer or chip lists.
 * Several branches also change shared data in apdat_, such as request states, save flags and the
 * selected chip. Any type without its own branch goes to Init2. The method returns true on every
 * path, including the early return when no chip is selected.
 */
using java.lang;
using java.util;

using bririlin.common;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
namespace form

{
public partial class SubForm : MyFormBase {

	public override bool Init()
	{
		base.Init();
		
		// errFunc_ and errLine_ act as progress markers; the cloth branch moves errLine_ through
		// 10010 to 10330 step by step, so after a throw its value shows the last step reached.
		errFunc_ = 10000;
		errLine_ = 10000;
		
		//---------------------------------------------------------
		//	設定
		//---------------------------------------------------------
		//[データ]
		apdat_			= main.AppData.GetInstance();
		
		//[ライブラリ]
		canvas_ = Canvas.GetInstance();
		
		//[フォームマネージャ]
		formMan_ = FormManager.GetInstance();
		
		//[ボタン]
		canvas_.DecideKeyState();
		
		//[カウント]
		frame_ = 0;
		
		//[ジングル]
		jingle_ = -1;
		
		// configData_ is indexed by mode, and its first two entries for that mode pick the left
		// and right labels from AppData.softLabels_.
		int left = configData_[type_][0];
		int right = configData_[type_][1];
		
		//試用版の変更02
		if(Config.TRIAL_VERSION && IsMenu()){left = 11;}	//試用版の変更02
		
		// By this point the trial build has already forced the menu screen's left label to index
		// 11. The two remaining label slots are passed as null.
		SetSoftLabel(main.AppData.softLabels_[left], main.AppData.softLabels_[right], null, null);
		
		//---------------------------------------------------------
		//	初期化
		//---------------------------------------------------------
		//[メニュー]
		if(type_ == 3)
		{
			// Mode 3 is the main menu: the list is cleared and rebuilt with menu ids 3 to 8.
			menus_ = null;
			AddMenu(3, 1);
			AddMenu(4, 1);
			AddMenu(5, 1);
			AddMenu(6, 1);
			AddMenu(7, 1);
			AddMenu(8, 1);
			
			// Every badge flag starts false, and the loops below only ever set flags to true, so a
			// flag stays set once any entry qualifies.
			menuNewCloth_ = false;
			menuNewClothBuild_ = false;
			menuNewClothNew_ = false;
			menuNewClothList_ = false;
			menuNewClerk_ = false;
			menuNewClerkLevel_ = false;
			menuNewClerkEmploy_ = false;
			menuNewClerkList_ = false;
			menuNewPlan_ = false;
			menuNewShop_ = false;
			menuNewShopItem_ = false;
			menuNewInfo_ = false;
			menuNewInfoTrophy_ = false;
			menuNewInfoJob_ = false;
			menuNewInfoCmb_ = false;
		
			// The list badge needs a visible cloth with refCount_ 0. The new-cloth badge needs
			// either a hidden but contract-visible cloth of a visible maker whose friendship has
			// reached the contract threshold, or a visible maker with no contract yet; in both
			// cases Check(0) must be false.
			for(int i = 0; i < apdat_.clothes_.Length; i++)
			{
				if(apdat_.clothes_[i].visible_ && apdat_.clothes_[i].refCount_ == 0){menuNewClothList_ = true;}
				if(apdat_.clothes_[i].maker_.visible_ && !apdat_.clothes_[i].visible_ && apdat_.clothes_[i].contractVisible_ && !apdat_.clothes_[i].Check(0) && apdat_.clothes_[i].maker_.friendship_ >= apdat_.clothes_[i].contractFriendship_){menuNewClothNew_ = true;}
				if(apdat_.clothes_[i].maker_.visible_ && !apdat_.clothes_[i].maker_.contract_ && !apdat_.clothes_[i].maker_.Check(0)){menuNewClothNew_ = true;}
			}
			
			for(int i = 0; i < apdat_.models_.Length; i++)
			{
				// The build badge is set by any visible model whose refCount_ is 0.
				if(apdat_.models_[i].visible_ && apdat_.models_[i].refCount_ == 0){menuNewClothBuild_ = true;}
			}
			
			// The cloth parent badge is the OR of its three child badges.
			if(menuNewClothBuild_ || menuNewClothNew_ || menuNewClothList_){menuNewCloth_ = true;}
			
			// Only employed type-1 characters are scanned, and anyone already placed in any
			// clerks_ row is skipped. The first remaining character marked new_ sets the employ
			// badge and ends the scan.
			for(int i = 0; i < apdat_.characters_.Length; i++)
			{
				data.Character character = apdat_.characters_[i];
				
				//店員以外は除外
				if(character.type_ != 1){continue;}
				
				//雇用の場合
				if(character.employment_)
				{
					//[店員がいる]
					bool isClerk = false;
					for(int j = 0; j < apdat_.clerks_.Length; j++)
					{
						for(int k = 0; k < apdat_.clerks_[j].Length; k++)
						{
							if(character == apdat_.clerks_[j][k].chara_){isClerk = true;break;}
						}
						
						if(isClerk){break;}
					}
					
					if(isClerk){continue;}
					
					if(character.new_)
					{
						menuNewClerkEmploy_ = true;
						break;
					}
				}
			}
			
			// The clerk parent badge is the OR of its three child flags.
			if(menuNewClerkLevel_ || menuNewClerkEmploy_ || menuNewClerkList_){menuNewClerk_ = true;}
			
			for(int i = 0; i < apdat_.requestData_.Length; ++i)
			{
				data.RequestData requestData = apdat_.requestData_[i];
				
				// The plan badge goes to the first request that is visible and new and whose state
				// is neither 0 nor 3.
				if(requestData.state_ == 0 || requestData.state_ == 3){continue;}
				if(!requestData.visible_)						{continue;}
				if(!requestData.new_)							{continue;}
				
				menuNewPlan_ = true;
				break;
			}
			
			for(int i = 0; i < apdat_.items_.Length; ++i)
			{
				// The shop item badge needs a visible item with a positive count that is still
				// new; it also sets the shop parent badge.
				if(!apdat_.items_[i].visible_ || apdat_.items_[i].count_ <= 0 || !apdat_.items_[i].new_){continue;}
				
				menuNewShopItem_ = true;
				menuNewShop_ = true;
				break;
			}
			
			// Trophies, jobs and combinations each set their own badge, plus the shared info
			// badge, on their first visible, new entry.
			for(int i = 0; i < apdat_.trophies_.Length; i++)
			{
				if(!apdat_.trophies_[i].visible_ || !apdat_.trophies_[i].new_){continue;}
				
				menuNewInfoTrophy_ = true;
				menuNewInfo_ = true;
				break;
			}
			
			for(int i = 0; i < apdat_.jobs_.Length; i++)
			{
				if(!apdat_.jobs_[i].visible_ || !apdat_.jobs_[i].new_){continue;}
				
				menuNewInfoJob_ = true;
				menuNewInfo_ = true;
				break;
			}
			
			for(int i = 0; i < apdat_.combinations_.Length; i++)
			{
				if(!apdat_.combinations_[i].visible_ || !apdat_.combinations_[i].new_){continue;}
				
				menuNewInfoCmb_ = true;
				menuNewInfo_ = true;
				break;
			}
			
			//[リクエスト]
			request_ = null;
			// Type-4 requests with id 4 or 5 are kept in step with whether map 6 or map 7 is
			// enabled. State 3 drops to 2 while the map is disabled, and state 2 rises to 3 once
			// it is enabled. For example, an id-5 request in state 2 with map_[7] enabled becomes
			// 3 and is not picked below.
			for(int i = 0; i < apdat_.requestData_.Length; i++)
			{
				data.RequestData requestData = apdat_.requestData_[i];
				
				if(requestData.type_ == 4 && requestData.state_ == 3)
				{
					if(requestData.id_ == 4)
					{
						if(!apdat_.map_[6].enable_){requestData.state_ = 2;}
					}
					else if(requestData.id_ == 5)
					{
						if(!apdat_.map_[7].enable_){requestData.state_ = 2;}
					}
				}
				else if(requestData.type_ == 4 && requestData.state_ == 2)
				{
					if(requestData.id_ == 4)
					{
						if(apdat_.map_[6].enable_){requestData.state_ = 3;}
					}
					else if(requestData.id_ == 5)
					{
						if(apdat_.map_[7].enable_){requestData.state_ = 3;}
					}
				}
				
				// request_ ends as the first request in state 2 after that adjustment, or null if
				// there is none.
				if(apdat_.requestData_[i].state_ == 2){request_ = apdat_.requestData_[i];break;}
			}
		}
		//[サボログ]
		else if(type_ == 23)
		{
			menus_ = null;
			AddMenu(15, 1);
			AddMenu(17, 1);
			AddMenu(28, 1);
			AddMenu(27, 1);
			AddMenu(14, 1);
		}
		//[ショップメニュー]
		else if(type_ == 4)
		{
			menus_ = null;
			AddMenu(9, 1);
			AddMenu(10, 1);
			AddMenu(11, 1);
			AddMenu(12, 1);
			AddMenu(13, 1);
			//デバッグ
			if(Config.DEBUG){AddMenu(26, 1);}
		}
		//[服管理メニュー]
		else if(type_ == TYPE_CLOTH_MENU)
		{
			menus_ = null;
			AddMenu(23, 1);
			AddMenu(24, 1);
			AddMenu(25, 1);
		}
		//[店員管理メニュー]
		else if(type_ == TYPE_CLERK_MENU)
		{
			menus_ = null;
			AddMenu(19, 1);
			AddMenu(18, 1);
			AddMenu(20, 1);
		}
		//[店舗管理メニュー]
		else if(type_ == TYPE_SHOP_MENU)
		{
			menus_ = null;
			AddMenu(21, 1);
			// The menu id 16 entry appears only once the save int at index TYPE_NEW_ITEM is
			// non-zero.
			if(apdat_.save_.ints[TYPE_NEW_ITEM] != 0){AddMenu(16, 1);}
			AddMenu(22, 1);
		}
		//[マニュアル]
		else if(type_ == 6)
		{
			// Manual mode gets four resource slots and a single event id, 2, which SetEvent(0)
			// loads.
			resEvents_ = new ResourceManager[4];
			eventIds_ = new int[1];
			
			eventIds_[0] = 2;
			SetEvent(0);
			
			//テキストレイアウト
			textLay_ = new TextLayout(false, true);
			// English uses font size 10 in a box 190 wide; the other language uses size 12 in a
			// box 146 wide. Both boxes are 124 high.
			if(bririlin.unity.util.Language.English())
			{
				textLay_.SetFontSize(10);
				textLay_.SetSize(190, 124);
			}else
			{
				textLay_.SetFontSize(12);
				textLay_.SetSize(146, 124);
			}
			textLay_.SetLineSpace(6);
			textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			// page_ chooses which manual text is laid out. The text is set after size, spacing and
			// colour, then flushed.
			textLay_.SetText(apdat_.manualTexts_[page_]);
			textLay_.Flush();

			//人間
			humans_ = new Vector();
			// Five new Human objects fill humans_ for this screen.
			for(int i = 0; i < 5; i++)
			{
				game.Human human = new game.Human();
				humans_.AddElement(human);
			}
		}
		//[日時のチェック]
		else if(type_ == 5)
		{
		}
		//[メッセージ]
		else if(type_ == 7)
		{
			InitDialog("ゲームセーブ中", "");
		}
		//[レポートの表示]
		else if(type_ == 9)
		{
			menus_ = null;
			AddMenu(0, 1);
			AddMenu(1, 1);
			AddMenu(2, 1);
		}
		//[レポート]
		else if(type_ == 10)
		{
			// datas holds 14 raw values. Each value is scaled by POINT_MUL into edPoints_ and
			// formatted into edItems_. Slots 4 and 13 are totals computed here, not raw data.
			long[] datas = new long[14];
			edItems_ = new string[14];
			edPoints_ = new long[14];
			edEffectPoints_ = new long[14];
			
			//[ゲーム日数]
			datas[0] = apdat_.save_.lngs[0];
			datas[1] = apdat_.save_.lngs[5];
			datas[5] = apdat_.save_.ints[TYPE_JOB_LIST];
			datas[6] = apdat_.save_.ints[TYPE_CLOTH_INFO];
			
			// Only visible type-0 characters count here: slot 12 counts them and slot 2 sums their
			// visits.
			for(int i = 0; i < apdat_.characters_.Length; i++)
			{
				if(apdat_.characters_[i].type_ != 0){continue;}
				if(!apdat_.characters_[i].visible_){continue;}
				
				//[接客人数]
				datas[12]++;
				//[来店回数]
				datas[2] += apdat_.characters_[i].visitCount_;
			}
			
			// Slot 9 sums the levels of every clerk in every row, with no visibility filter.
			for(int i = 0; i < apdat_.clerks_.Length; i++)
			{
				for(int j = 0; j < apdat_.clerks_[i].Length; j++)
				{
					//[店員レベル]
					datas[9] += apdat_.clerks_[i][j].chara_.GetLevel();
				}
			}
			
			// Visible clothes add their level to slot 10 and their sales to slot 3.
			for(int i = 0; i < apdat_.clothes_.Length; i++)
			{
				if(!apdat_.clothes_[i].visible_){continue;}
				
				//[服づくりレベル]
				datas[10] += apdat_.clothes_[i].lv_;
				//[販売した服の数]
				datas[3] += apdat_.clothes_[i].salesCount_;
			}
			
			for(int i = 0; i < apdat_.jobs_.Length; i++)
			{
				if(!apdat_.jobs_[i].visible_){continue;}
				
				//[覚えた分野数]
				datas[11]++;
			}
			
			// Slot 8 sums satisfaction over every type-0 character, whether visible or not.
			for(int i = 0; i < apdat_.characters_.Length; i++)
			{
				if(apdat_.characters_[i].type_ != 0){continue;}
				
				//[常連客満足度]
				datas[8] += apdat_.characters_[i].satisfactionCount_;
			}
			
			for(int i = 0; i < apdat_.trophies_.Length; i++)
			{
				data.Trophy trophy = apdat_.trophies_[i];
				// Trophies whose finishYear_ is -1 are skipped; every other trophy adds its
				// clearPoint_ to slot 7.
				if(trophy.finishYear_ == -1){continue;}
				//[トロフィー取得数]
				datas[7] += trophy.clearPoint_;
			}
			//[項目毎の点数]
			for(int i = 0; i < datas.Length; i++)
			{
				// The cast drops any fractional part of the product; for example, 7 × 1.5 = 10.5
				// becomes 10.
				edPoints_[i] = (long)(datas[i] * POINT_MUL[i]);
			}
			//[小計]
			for(int i = 0; i < POINT_PAGE[0] - 1; i++)
			{
				// datas[4] was still 0 when it was scaled, so edPoints_[4] adds nothing to this
				// sum; the subtotal then replaces it.
				datas[4] += edPoints_[i];
			}
			edPoints_[4] = datas[4];
			//[総合点]
			for(int i = 0; i < POINT_PAGE[1] - 1; i++)
			{
				// Index 4 is skipped so the subtotal is not counted again on top of the items it
				// already sums.
				if(i == 4){continue;}
				
				datas[13] += edPoints_[i];
			}
			edPoints_[13] = datas[13];
			
			for(int i = 0; i < edPoints_.Length; i++)
			{
				// Slots 0 and 1 are shown as yen and the rest as comma-separated numbers. The raw
				// datas values are shown rather than the scaled points, except in slots 4 and 13,
				// where the two are equal.
				if(i == 0 || i == 1)
				{
					edItems_[i] = StringUtil.Replace(LT(POINT_STR[i][1]), YEN("円", datas[i]));
				}else
				{
					edItems_[i] = StringUtil.Replace(LT(POINT_STR[i][1]), main.AppData.CommaSeparate(datas[i]));
				}
			}
		}
		//[建造物項目]
		else if(type_ == 11)
		{
			//[カテゴリ]
			Vector[] categories = new Vector[3];
			
			buildCategoryNew_ = new bool[3];
			
			for(int i = 0; i < categories.Length; i++)
			{
				categories[i] = new Vector();
			}
			
			// Visible models are sorted into three lists by buildCategory_, and any other category
			// is dropped. Each model is inserted before the first entry with a larger
			// indicationOrder_, so equal orders keep their arrival order. For example, A(5), B(2),
			// C(5) end as B, A, C. The stored id_ is later used as an index into models_, so each
			// id_ must match its array position.
			for(int i = 0; i < apdat_.models_.Length; i++)
			{
				if(apdat_.models_[i] == null){continue;}
				data.ChipModel chipModel = apdat_.models_[i];
				
				if(!chipModel.visible_){continue;}
				
				Vector vector = null;
				if(chipModel.buildCategory_ == 0)			{vector = categories[0];}
				else if(chipModel.buildCategory_ == 1)		{vector = categories[1];}
				else if(chipModel.buildCategory_ == 2)		{vector = categories[2];}
				if(vector == null){continue;}
				
				bool inserted = false;
				for(int j = 0; j < vector.Size(); ++j)
				{
					JInteger integer = (JInteger)vector.ElementAt(j);
					data.ChipModel vectorChipModel = apdat_.models_[integer.IntValue()];
					
					if(vectorChipModel.indicationOrder_ > chipModel.indicationOrder_)
					{
						vector.InsertElementAt(new JInteger(chipModel.id_), j);
						inserted = true;
						break;
					}
				}
				if(!inserted){vector.AddElement(new JInteger(chipModel.id_));}
			}
			buildList_ = new int[3][][];
			
			for(int i = 0; i < categories.Length; ++i)
			{
				buildList_[i] = new int[categories[i].Size()][];
				
				for(int j = 0; j < categories[i].Size(); ++j)
				{
					int id = ((JInteger)categories[i].ElementAt(j)).IntValue();		//[id]
					data.ChipModel chipModel = apdat_.models_[id];
					
					int placed = -1;
					for(int k = 0; k < apdat_.allEquipments_.Size(); k++)
					{
						game.MapChip mapChip = (game.MapChip)apdat_.allEquipments_.ElementAt(k);
						if(mapChip.model_ == chipModel){placed = 1;break;}
					}
					
					// Each entry is {id, id, placed}. placed is 1 when any equipment on the map
					// uses this model, and -1 otherwise.
					buildList_[i][j] = new int[]{id, id, placed};
				}
			}
			
			//[このカテゴリ内で未見の項目に１つでも未見があるか]
			for(int i = 0; i < buildList_.Length; i++)
			{
				buildCategoryNew_[i] = false;
				
				for(int j = 0; j < buildList_[i].Length; j++)
				{
					// A category is flagged when any of its models has placed -1.
					if(buildList_[i][j][2] == -1)
					{
						buildCategoryNew_[i] = true;
						break;
					}
				}
			}
			
			//[さしかえカテゴリ]
			if(apdat_.selChip_.cellWidth_ * apdat_.selChip_.cellHeight_ > 1){buildCategory_ = 2;}
		}
		//[服項目]
		else if(type_ == 12 || type_ == TYPE_COORDINATE_CLOTH || type_ == TYPE_CLOTH_ITEM || type_ == TYPE_CLOTH_LIST || type_ == TYPE_CHANGE_CLOTH)
		{
			errLine_ = 10000;
			//[選択位置]
			select_ = -1;

			//[配置する服の場合 | 拡張する場合(TYPE_CHANGE_CLOTH)]
			int rackType;
			// Placing (12) and expanding (TYPE_CHANGE_CLOTH) filter by the selected chip's rack
			// type. Other modes use int.MaxValue, which matches none of 0 to 3 and so accepts
			// every cloth.
			if(type_ == 12 || type_ == TYPE_CHANGE_CLOTH)
			{
				// Without a selected chip, the method returns before any list is built.
				if(apdat_.selChip_ == null){return true;}
				
				rackType = apdat_.selChip_.model_.rackType_;
			}
			//[その他の場合]
			else
			{
				rackType = int.MaxValue;
			}
			
			//[服の数]
			errLine_ = 10010;
			// This first pass counts the clothes that pass the mode filter and the rack flag. The
			// second pass must apply the same tests, or the grid sized from len would not match
			// the clothes written into it.
			int len = 0;
			for(int i = 0; i < apdat_.clothes_.Length; i++)
			{
				data.Cloth cloth = apdat_.clothes_[i];
				
				//[コーディネート]
				errLine_ = 10030;
				if(type_ == TYPE_COORDINATE_CLOTH && (!cloth.visible_ || cloth.refCount_ <= 0)){continue;}
				
				//[陳列]
				errLine_ = 10040;
				if((type_ == 12 || type_ == TYPE_CHANGE_CLOTH) && (!cloth.visible_ || cloth.refCount_ > 0)){continue;}
				
				//[商品一覧]
				errLine_ = 10050;
				if(type_ == TYPE_CLOTH_ITEM && !cloth.visible_){continue;}
				
				errLine_ = 10060;
				if(rackType == 0)
				{
					if(cloth.flgShelve_ != -1){len++;}
				}else if(rackType == 1)
				{
					if(cloth.flgHanger_ != -1){len++;}
				}else if(rackType == 2)
				{
					if(cloth.flgWagon_ != -1){len++;}
				}else if(rackType == 3)
				{
					if(cloth.flgShowCase_ != -1){len++;}
				}else
				{
					len++;
				}
				errLine_ = 10070;
			}
			
			//[置けない]
			errLine_ = 10080;
			// When no cloth qualifies, the screen pops itself and each mode reacts in its own way.
			// Placing runs one of two events chosen by a once-only save flag; expanding runs
			// another event; the coordinate and item lists report int.MaxValue as their result.
			if(len == 0)
			{
				errLine_ = 10090;
				Pop();									//コーディネート画面は飛ばす
				
				errLine_ = 10100;
				if(type_ == 12)
				{
					errLine_ = 10110;
					//初回チェック
					if(apdat_.save_.ints[TYPE_CLERK_CHANGE] == 0)
					{
						// Setting the save int at TYPE_CLERK_CHANGE to 1 sends every later attempt
						// to the else branch.
						apdat_.ExecEvent(TYPE_SHOP_INFO, apdat_.selChip_.model_.name_);
						apdat_.save_.ints[TYPE_CLERK_CHANGE] = 1;
					}
					//通常通り
					else
					{
						apdat_.ExecEvent(TYPE_MAKER_LIST, apdat_.selChip_.model_.name_);
					}
					
					errLine_ = 10120;
					//服がない場合
					if(apdat_.selChip_.cloth_ == null)
					{
						// A chip left with no cloth is reset, destroyed and stripped of its
						// equipment. Every character's compatibility data is then refreshed
						// against it.
						apdat_.selChip_.ResetOrder();
						apdat_.selChip_.Destroy();
						
						apdat_.selChip_.SetEquipment(null);
						apdat_.selChip_.UpdateParameters();
						//対応する布セットのチップを更新
						for(int i = 0; i < apdat_.characters_.Length; i++)
						{
							apdat_.characters_[i].UpdateCompatibilityChip(apdat_.selChip_);
						}
					}
					errLine_ = 10130;
					result_ = -1;
				//[拡張]
				}else if(type_ == TYPE_CHANGE_CLOTH)
				{
					result_ = -1;
					apdat_.ExecEvent(TYPE_MAKER_RANKING);
				}else if(type_ == TYPE_COORDINATE_CLOTH)
				{
					result_ = int.MaxValue;
				}else if(type_ == TYPE_CLOTH_ITEM)
				{
					result_ = int.MaxValue;
				}
				errLine_ = 10140;
			}else if(type_ == TYPE_CHANGE_CLOTH)
			{
				// When clothes are available, expanding goes on to the coordinate event.
				apdat_.ExecEvent(TYPE_COORDINATE_CLOTH);
			}
			
			//[スクロールの最大値]
			errLine_ = 10150;
			// For 6 clothes or fewer, scrolling moves in pairs: len 5 gives (6/2)-1 = 2, and len 0
			// gives -1. Above 6 the value is len - 4, so len 10 gives 6.
			scrollMaximum_ = ((len + 1) / 2) - 1;
			//[7ケース以上]
			if(len > 6)
			{
				scrollMaximum_ = len - 6 + 2;
			}
			
			//[服配列]		[一度に3ページ] / [7ケース*3行] / [服の数]
			errLine_ = 10160;
			// Clothes are laid out as pages of up to 3 rows of 7. For example, len 25 gives 2
			// pages and 4 rows: page 0 holds 3 rows of 7 and page 1 holds one row of 4.
			int page = len / 21;
			if(len % 21 != 0){page += 1;}

			errLine_ = 10170;
			clothes_ = JTool.MakeArray<data.Cloth[][][]>(new int[]{page, 0, 0});
			int height = len / 7;
			if(len % 7 != 0){height += 1;}

			errLine_ = 10180;
			for(int i = 0; i < clothes_.Length; i++)
			{
				errLine_ = 10190;
				if(height - 3 >= 0)
				{
					clothes_[i] = JTool.MakeArray<data.Cloth[][]>(new int[]{3, 0});
				}else
				{
					clothes_[i] = JTool.MakeArray<data.Cloth[][]>(new int[]{height, 0});
				}
				errLine_ = 10200;
				height -= clothes_[i].Length;
				
				errLine_ = 10210;
				for(int j = 0; j < clothes_[i].Length; j++)
				{
					// A row takes 7 while at least 7 clothes remain, and otherwise takes the
					// remainder, so only the final row can be short.
					if(len - 7 >= 0)
					{
						clothes_[i][j] = new data.Cloth[7];
					}else
					{
						clothes_[i][j] = new data.Cloth[len];
					}
					len -= clothes_[i][j].Length;
				}
				errLine_ = 10220;
			}
			
			// These local counters walk the grid. The column wraps to the next row at the row's
			// length, and the row wraps to the next page at the page's height.
			int page_  = 0;
			int row_ = 0;
			int column_ = 0;
		
			errLine_ = 10230;
			for(int i = 0; i < apdat_.clothes_.Length; i++)
			{
				errLine_ = 10240;
				data.Cloth cloth = apdat_.clothes_[i];

				errLine_ = 10250;
				if(type_ == TYPE_COORDINATE_CLOTH && (!cloth.visible_ || cloth.refCount_ <= 0)){continue;}

				errLine_ = 10260;
				if((type_ == 12 || type_ == TYPE_CHANGE_CLOTH) && (!cloth.visible_ || cloth.refCount_ > 0)){continue;}

				errLine_ = 10270;
				if(type_ == TYPE_CLOTH_ITEM && !cloth.visible_){continue;}

				errLine_ = 10280;
				if(rackType == 0)
				{
					if(cloth.flgShelve_ == -1)			{continue;}
				}else if(rackType == 1)
				{
					if(cloth.flgHanger_ == -1)			{continue;}
				}else if(rackType == 2)
				{
					if(cloth.flgWagon_ == -1)			{continue;}
				}else if(rackType == 3)
				{
					if(cloth.flgShowCase_ == -1)		{continue;}
				}

				errLine_ = 10290;
				clothes_[page_][row_][column_] = apdat_.clothes_[i];

				//[個数チェック]
				errLine_ = 10300;
				column_++;
				if(column_ >= clothes_[page_][row_].Length){row_++;column_ = 0;}
				errLine_ = 10310;
				if(row_ >= clothes_[page_].Length){page_++;row_ = 0;}
				errLine_ = 10320;
			}
			errLine_ = 10330;
		}
		//[人間一覧]
		else if(type_ == 14)
		{
			// The list holds every clerk in every row except those marked for dismissal, and the
			// selection starts at 0.
			select_ = 0;
			humans_ = new Vector();
			for(int i = 0; i < apdat_.clerks_.Length; i++)
			{
				for(int j = 0; j < apdat_.clerks_[i].Length; j++)
				{
					game.Human human = apdat_.clerks_[i][j];
					
					//解雇予定の場合
					if(human.dismissal_){continue;}
					
					humans_.AddElement(human);
				}
			}
		}
		//[店員一覧][店員項目][店舗変更]
		else if(type_ == 13 || (type_ == TYPE_CLERK_LIST_ITEM || type_ == TYPE_CLERK_CHANGE))
		{
			clerks_ = new Vector[8];
			// Filled here as well as each frame: a screen is drawn once before its first update.
			for(int i = 0; i < clerks_.Length; i++)
			{
				clerks_[i] = new Vector();
			}
			
			// floor_ is reset to 1 except in the clerk-change mode, which keeps the current floor.
			if(type_ != TYPE_CLERK_CHANGE){floor_ = 1;}
		}
		//[スキル習得店員一覧]
		else if(type_ == 15)
		{
			// The list holds each employed type-1 character who is not currently placed as a
			// clerk, wrapped in a new Human. The count is passed to the TYPE_LEARN_TALENT event as
			// text.
			humans_ = new Vector();
			for(int i = 0; i < apdat_.characters_.Length; i++)
			{
				data.Character character = apdat_.characters_[i];
				
				//店員以外は除外
				if(character.type_ != 1){continue;}
				
				//雇用の場合
				if(character.employment_)
				{
					//[店員がいる]
					bool isClerk = false;
					for(int j = 0; j < apdat_.clerks_.Length; j++)
					{
						for(int k = 0; k < apdat_.clerks_[j].Length; k++)
						{
							game.Human clerk = apdat_.clerks_[j][k];
							
							if(clerk.chara_ == character){isClerk = true;}
						}
					}
					if(isClerk){continue;}
					
					game.Human human = new game.Human(apdat_.characters_[i]);
					humans_.AddElement(human);
				}
			}
			
			// An existing selHuman_ is kept; otherwise the first listed human is chosen.
			if(selHuman_ == null){selHuman_ = (game.Human)humans_.FirstElement();}
			
			apdat_.ExecEvent(TYPE_LEARN_TALENT, "" + humans_.Size(), null);
		}
		//[ショップメニュー]
		else if(type_ == 16)
		{
			select_ = 1;
		}
		//[客一覧]
		else if(type_ == 17)
		{
			resEvents_ = new ResourceManager[4];
			
			// Event 0 is loaded first so that eventIds_[0] can be read. For event 2, value_ scales
			// the customer count so that 15 customers make 100; for example, 6 customers give 40
			// and 7 give 46.
			SetEvent(0);
			int eventId = eventIds_[0];
			if(eventId == 2)
			{
				int customerNum = apdat_.customers_.Size();
				value_ = customerNum * 100 / 15;
			}
		}
		//[ニュース]
		else if(type_ == 18)
		{
			resNews_ = new ResourceManager(null, null, null, null, null, null, null);
			resNews_ = new ResourceManager(null, null, null, null, null, null, null);
			resNews_.Load(bririlin.unity.io.RecordStore.ReadRecord(1, 12), 3);
		}
		else if(type_ == 19)
		{
		}
		//[仕入れ数]
		else if(type_ == 20)
		{
			// The selected chip's order type, auto condition and auto count are copied into
			// editable values, and the cursor starts at 4.
			select_ = 4;
			select2_ = apdat_.selChip_.orderType_;
			value_ = apdat_.selChip_.orderAutoCondition_;
			value1_ = apdat_.selChip_.orderAutoCount_;
		}
		//[冷蔵庫セット]
		else if(type_ == 21)
		{
			game.MapChip mapChip = apdat_.selChip_;
			// A positive orderPeriod_ shows the periodic order count; otherwise the manual count
			// is shown.
			if(mapChip.orderPeriod_ > 0)
			{
				value_ = mapChip.orderCount_;
			}
			else
			{
				value_ = mapChip.orderManualCount_;
			}
			
			chips_ = new Vector();
			// chips_ gathers each equipped chip whose cloth has the same maker as the selected
			// chip's cloth. The selected chip must hold a cloth, because its maker is read in
			// every comparison.
			for(int i = 0; i < apdat_.allEquipments_.Size(); i++)
			{
				game.MapChip otherMapChip = (game.MapChip)apdat_.allEquipments_.ElementAt(i);
				
				//[null]
				if(otherMapChip == null){continue;}
				//[服なし]
				if(otherMapChip.cloth_ == null){continue;}
				//[同メーカー]
				if(otherMapChip.cloth_.maker_ == mapChip.cloth_.maker_){chips_.AddElement(otherMapChip);}
			}
			
			select_ = 2;
			select2_ = 0;
			select3_ = -1;
		}
		//[陳列]
		else if(type_ == 22)
		{
			//[カテゴリ]
			if(type_ == 22)
			{
				//[商品棚]
				if(apdat_.selChip_.model_.buildCategory_ == 0)
				{
					//[拡張を未確認]
					if(apdat_.save_.ints[80] == 0)
					{
						// Save int 80 makes this event run once per save, and only for category-0
						// shelves.
						apdat_.ExecEvent(TYPE_ENLARGE_SHOP);
						apdat_.save_.ints[80] = 1;
					}
					select_ = 1;
				}
				
				select2_ = 1;
			}
			
			chips_ = new Vector();
			for(int i = 0; i < apdat_.allEquipments_.Size(); i++)
			{
				game.MapChip mapChip = (game.MapChip)apdat_.allEquipments_.ElementAt(i);
				
				//[null]
				if(mapChip == null){continue;}
				//[設置できないチップ]
				if(mapChip.model_ == null){continue;}
			
				//[フロアを探索が-1の場合は服棚のみ登録]
				if(floor_ == -1)
				{
					// A floor_ of -1 lists category-0 shelves across all floors; any other value
					// lists every chip with a model on that floor.
					if(mapChip.model_.buildCategory_ != 0){continue;}
				}
				//[通常のフロア]
				else
				{
					if(mapChip.map_.floor_ != floor_){continue;}
				}
				
				chips_.AddElement(mapChip);
			}
		}
		//[建造物詳細]
		else if((type_ == TYPE_BUILD_DETAIL))
		{
		}
		//[常連客一覧]
		else if(type_ == TYPE_CUSTOMER_LIST)
		{
			// Type-0 characters are grouped by clientele_ into eight lists, so clientele_ must lie
			// between 0 and 7.
			customers_ = new Vector[8];
			for(int i = 0; i < customers_.Length; i++)
			{
				customers_[i] = new Vector();
			}
			
			for(int i = 0; i < apdat_.characters_.Length; i++)
			{
				data.Character character = apdat_.characters_[i];
				
				if(character.type_ == 0)
				{
					customers_[character.clientele_].AddElement(character);
				}
			}
		}
		else
		{
			// Any type without its own branch above is handled by Init2.
			Init2();
		}
		return true;
	}
}
}

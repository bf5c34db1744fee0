/*
 * Draws one Human for a single animation frame at a given screen point. Draw first checks that the
 * needed part indices are set and shifts the point for grouped pairs. It then picks a pose routine
 * from state_, and for some states from subState_, and adds props such as bags, rising price
 * icons, curtains and effects around the body. The pose routines map direction to sprite indices
 * through Character's tables and layer body parts from apdat_'s resources. Those that draw a held
 * item put it before the body when facing 0 or 3 and after it when facing 1 or 2. Props read
 * dstChip_, basket_ and the field frame_ as well as the frame argument.
 */
using System;
using data;
using form;
using main;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace game
{
    public partial class Human
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="frame"></param>
        public void Draw(Graphics g, int x, int y, int frame)
        {
            // Everything below runs inside this try. An exception from any sprite lookup or null
            // reference is caught below and logged with type_, head_ and bodyUpper_. The call then
            // returns without finishing its drawing.
            try
            {
                // These GameForm statics are written before any early return, so after every call
                // they hold this method's fixed marker and the state that was being drawn.
                GameForm.errFunc_ = 1000;
                GameForm.errLine_ = state_;

                // Type 0 needs all three part indices. The routines here that take a type skip the
                // lower body for type 1, so only its upper body and head are checked. Other type
                // values skip this check.
                if (type_ == 0)
                {
                    // The indices start at -1 and are filled by SetCharacter, so a type 0 Human
                    // that never received a Character returns here without drawing.
                    if (bodyLower_ == -1 || bodyUpper_ == -1 || head_ == -1)
                    {
                        return;
                    }
                }
                else if (type_ == 1)
                {
                    if (bodyUpper_ == -1 || head_ == -1)
                    {
                        return;
                    }
                }

                // With groupChild_ set, the point moves 5 and 2 pixels by direction, and with
                // groupOwner_ set the other way. Facing 0, a Human with groupChild_ goes to (-5,
                // -2) and one with groupOwner_ to (+5, +2), so two drawn at one point end up 10
                // and 4 pixels apart.
                if (groupChild_ != null)
                {
                    if (direction_ == 0)
                    {
                        x -= 5;
                        y -= 2;
                    }
                    else if (direction_ == 2)
                    {
                        x += 5;
                        y += 2;
                    }
                    else if (direction_ == 3)
                    {
                        x -= 5;
                        y += 2;
                    }
                    else if (direction_ == 1)
                    {
                        x += 5;
                        y -= 2;
                    }
                }
                // This is the opposite shift from the block above, so a Human with both fields set
                // has the two shifts cancel. Direction values outside 0 to 3 are not shifted.
                if (groupOwner_ != null)
                {
                    if (direction_ == 0)
                    {
                        x += 5;
                        y += 2;
                    }
                    else if (direction_ == 2)
                    {
                        x -= 5;
                        y -= 2;
                    }
                    else if (direction_ == 3)
                    {
                        x += 5;
                        y -= 2;
                    }
                    else if (direction_ == 1)
                    {
                        x -= 5;
                        y += 2;
                    }
                }

                // フィールドにはいない状態なので描画しない
                if (state_ == 30)
                {
                    // Only locals have changed so far, so leaving here for state 30 or 0 draws
                    // nothing and leaves nothing behind apart from the GameForm fields.
                    return;
                }
                // 休止状態で描画しない
                else if (state_ == 0)
                {
                    return;
                }

                //通常状態
                if (state_ == 2 || state_ == 16 || state_ == 40)
                {
                    // Timing 4 advances the walk cycle one image every 4 frames. STATE_MOVE_FAST
                    // uses 2, for a cycle twice as quick.
                    DrawMove(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame, 4);
                }
                //服を取る
                else if (state_ == 3)
                {
                    DrawPickCloth(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);

                }

                else if (state_ == 10)
                {
                    // counterSpeed_ divided by 6, floored at 1, speeds up the bag motion. With
                    // counterSpeed_ 12 the rate is 2, so frame 5 is drawn as frame 10. A speed of
                    // 6 or less leaves frames unchanged.
                    float rate = dstChip_.counterSpeed_ / 6f;
                    //回転させる分、アニメーションがおそくなるから
                    if (rate < 1)
                    {
                        rate = 1;
                    }

                    // The cast truncates, so with rate 1.5, frame 3 becomes 4.
                    int frames = (int)(frame * rate);
                    DrawPutBug(g, x, y, frames, 0);
                    // The arm pose is fixed at frame 1, so DrawHandUP shows its second upper-body
                    // image with the head at y. Only the bag above moves with the scaled frames.
                    DrawHandUP(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, 1);
                }
                //手を挙げる
                else if (state_ == 7)
                {
                    // Frame 0 selects the other still image: upper-body image 0 with the head one
                    // pixel lower.
                    DrawHandUP(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, 0);
                }

                //           sale
                else if (state_ == 11)
                {
                    // The bag is drawn first and the body over it with no held item. The basket's
                    // price icons come last, so they sit on top of both.
                    DrawBagOnCounter(g, x, y, 0);

                    DrawWait(g, x, y, bodyLower_, bodyUpper_, head_, -1, direction_, type_, frame);

                    // Each basket entry gets its own icon. Entry cnt starts cnt * ntFrame frames
                    // after entry 0, so the icons rise one after another.
                    for (int cnt = 0; cnt < basket_.Size(); cnt++)
                    {
                        int x1;
                        // Counter layouts 0 and 1 put the icons 20 pixels right of the person, and
                        // any other layout 4 pixels right.
                        if (dstChip_.layout_ == 0 || dstChip_.layout_ == 1)
                        {
                            x1 = x + 20;
                        }
                        else
                        {
                            x1 = x + 4;
                        }

                        int y1 = y - 20;
                        BasketItem bskItm = (BasketItem)basket_.ElementAt(cnt);

                        // The stagger shrinks as counterSpeed_ grows, and the int cast drops any
                        // fraction. If ntFrame comes out as 10, entry 2 starts after frame 20.
                        int ntFrame = (int)(PAY_NEXT_INTERVAL / dstChip_.counterSpeed_);/**約0.4秒ごとにインターバルを表示する。*/

                        /*指定フレーム数に達している。*/
                        if ((cnt) * ntFrame < frame)
                        {
                            // getFrame is the age of this entry's icon, counted from its own
                            // start.
                            int getFrame = frame - cnt * ntFrame;

                            /*ふわっとしている。*/
                            if (getFrame < PAY_FRAME01)
                            {
                                y1 -= (getFrame) * PAY_SPEED01;
                            }
                            else if (getFrame < PAY_FRAME02)
                            {
                                y1 -= PAY_SPEED01 * PAY_FRAME01 + (getFrame - PAY_FRAME01) * PAY_SPEED02;
                            }
                            else
                            {
                                y1 -= PAY_SPEED01 * PAY_FRAME01 + PAY_SPEED02 * (PAY_FRAME02 - PAY_FRAME01) + (getFrame - PAY_FRAME02) * PAY_SPEED03;


                                // In the third stage only, once the icon passes
                                // PAY_ANIMATION_HEIGHT above its start, it is held at that height.
                                // The hold lasts until getFrame reaches PAY_FRAME plus
                                // PAY_FRAME_WAIT divided by counterSpeed_; after that the icon is
                                // marked with int.MaxValue.
                                if (y1 < y - 20 - PAY_ANIMATION_HEIGHT)
                                {
                                    if (getFrame < PAY_FRAME+ PAY_FRAME_WAIT / dstChip_.counterSpeed_)
                                    {
                                        y1 = y - 20 - PAY_ANIMATION_HEIGHT;
                                    }
                                    else
                                    {
                                        y1 = int.MaxValue;
                                    }
                                }
                            }


                            // int.MaxValue marks an icon whose display time is over, and such an
                            // icon is skipped instead of drawn.
                            if (y1 != int.MaxValue)
                            {
                                // Draws the entry's count together with its cloth's icon at the
                                // computed point.
                                apdat_.DrawNumPayImage(g, bskItm.count_, bskItm.cloth_.icon_, x1, y1, 0, 2);

                            }
                        }


                    }
                }

                else if (state_ == 8)
                {
                    // This is the same shaking pose used by states 26, 29 and the stage states.
                    DrawShake(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);
                }

                else if (state_ == 12)
                {

                    // Frames are scaled as in state 10. With rate 2, bag taking covers frames 0 to
                    // 4, and the wait pose begins at frame 5.
                    float rate = dstChip_.counterSpeed_ / 6f;
                    //回転させる分、アニメーションがおそくなるから
                    if (rate < 1)
                    {
                        rate = 1;
                    }

                    int frames = (int)(frame * rate);

                    if (frames < 10)
                    {
                        DrawTakeBag(g, x, y, frames, 1);
                        DrawHandUP(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, 0);
                    }
                    else
                    {
                        // Frame 0 holds the wait pose still; DrawWait animates only hand sheets
                        // 110 and 111.
                        DrawWait(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, 0);
                    }
                }


                else if (state_ == 9)
                {
                    // Frames are scaled as in state 10. The first 10 scaled frames show raised
                    // hands. Then DrawOzigi runs on the unscaled frame, so its animation does not
                    // start from 0 at the switch.
                    float rate = dstChip_.counterSpeed_ / 6f;
                    //回転させる分、アニメーションがおそくなるから
                    if (rate < 1)
                    {
                        rate = 1;
                    }

                    int frames = (int)(frame * rate);

                    if (frames < 10)
                    {
                        DrawHandUP(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, 1);
                    }
                    else
                    {
                        DrawOzigi(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, frame);
                    }
                }
                else if (state_ == 13)
                {
                    DrawRepair(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, frame);
                }
                else if (state_ == 20)
                {
                    DrawBuild(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, frame);
                }
                else if (state_ == 21 || state_ == STATE_IDEA_FIND)
                {
                    int imgNum;
                    int x1, y1;
                    // Chip model id 60 uses image 2 with its own offset. Every other model uses
                    // image 1 further left and up, and both placements depend on SCR_ROTATE.
                    if (dstChip_.model_.id_ == 60)
                    {
                        imgNum = 2;
                        x1 = x + 5;
                        y1 = y - SCR_ROTATE;
                    }
                    else
                    {
                        imgNum = 1;
                        x1 = x - 13 - 8 + SCR_ROTATE;
                        y1 = y - 8 - 8 - 6;
                    }

                    // State 21 animates by itemFrame_ instead of the frame argument.
                    // STATE_IDEA_FIND stays at frame 0 and passes false for fukidasi.
                    int getFrame = frame;
                    bool fukidasi = true;
                    if (state_ == 21)
                    {
                        getFrame = itemFrame_;
                    }
                    else if (state_ == STATE_IDEA_FIND)
                    {
                        getFrame = 0;
                        fukidasi = false;
                    }

                    DrawIdeaMaking(g, x1, y1, bodyLower_, bodyUpper_, head_, imgNum, getFrame, fukidasi);
                }


                else if (state_ == 22)
                {
                    // No lower body or held item is passed; DrawCleaner draws only upper body and
                    // head.
                    DrawCleaner(g, x, y, bodyUpper_, head_, direction_, frame);
                }
                //見る
                else if (state_ == 23)
                {
                    // Unlike state 10, the bag moves with the unscaled frame and uses item image
                    // 1.
                    DrawPutBug(g, x, y, frame, 1);
                    DrawHandUP(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, 1);
                }
                else if (state_ == 24)
                {
                    // This is the same arm pose as state 23, with DrawTakeBag moving the item the
                    // opposite way.
                    DrawTakeBag(g, x, y, frame, 1);
                    DrawHandUP(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, 1);
                }
                else if (state_ == 25)
                {
                    DrawOzigi(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, frame);
                }
                else if (state_ == STATE_MOVE_FAST)
                {
                    // Walks at timing 2 with no held item, whatever hand_ holds.
                    DrawMove(g, x, y, bodyLower_, bodyUpper_, head_, -1, direction_, type_, frame, 2);
                }
                else if (state_ == 27)
                {
                    // The box is drawn first, then the bag with item image 1, then the body
                    // without a held item on top.
                    DrawRappingBox(g, x, y);
                    DrawBagOnCounter(g, x, y, 1);
                    DrawWait(g, x, y, bodyLower_, bodyUpper_, head_, -1, direction_, type_, frame);
                }
                else if (state_ == 26)
                {
                    // The switch follows the field frame_, while DrawShake animates from the frame
                    // argument. Once frame_ reaches 10, the still hand-up pose at frame 1 is
                    // shown.
                    if (frame_ < 10)
                    {
                        DrawShake(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);
                    }
                    else
                    {
                        DrawHandUP(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, 1);
                    }
                }
                else if (state_ == 28)
                {
                    DrawHandUP(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, 1);
                }
                else if (state_ == 29)
                {
                    DrawShake(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);
                }
                else if (state_ == 31)
                {
                    // The wait pose comes first, then an animated overlay on a chip. A Human with
                    // groupOwner_ set uses the owner's chip instead of its own.
                    DrawWait(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);

                    MapChip chip = dstChip_;
                    if (groupOwner_ != null)
                    {
                        chip = groupOwner_.dstChip_;
                    }

                    // Without a chip, only the pose is drawn.
                    if (chip != null)
                    {
                        // Image 1 is used for frames 0 to 7 and from 32 on, and image 0 in
                        // between. Frame 10 gives 0 and frame 40 gives 1.
                        int image = (frame < 8 || frame >= 32) ? 1 : 0;
                        apdat_.resChip_.seb[37].DrawFrame(g, chip.x_, chip.y_, apdat_.resChip_.img, image, chip.layout_);
                    }
                }
                else if (state_ == 32)
                {
                    // The chip is chosen as in state 31, and its model's seizeGoods_ becomes the
                    // goods argument of DrawSeize.
                    MapChip chip = dstChip_;
                    if (groupOwner_ != null)
                    {
                        chip = groupOwner_.dstChip_;
                    }

                    DrawSeize(g, x, y, bodyLower_, bodyUpper_, head_, chip.model_.seizeGoods_, direction_, type_, frame);
                }

                else if (state_ == STATE_STAGE_EVENTER)
                {

                    // Only these four subState_ values draw a body here. Any other value draws no
                    // pose, only the effects further down.
                    if (subState_ == SUB_STATE_MOVING)/** お客さんが移動状態中である*/
                    {
                        DrawSwingBody(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);
                    }
                    else if (subState_ == SUB_STATE_WAIT)/** お客さんが待機状態中である*/
                    {
                        DrawWait(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);
                    }
                    else if (subState_ == SUB_STATE_HAND_UP)/** お客さんが手を挙げている状態を表す*/
                    {
                        DrawShake(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);
                    }
                    else if (subState_ == SUB_STATE_MOVE_ROTATE)/** お客さんが状態を表す*/
                    {
                        // Fixed frame 1 with timing 4 gives (1 / 4) % 4 = 0, so the walk pose is
                        // shown as a still image.
                        DrawMove(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, 1, 4);
                    }
                }

                else if (state_ == 33)
                {
                    // No held item is passed for sitting.
                    DrawSit(g, x, y, bodyLower_, bodyUpper_, head_, -1, direction_, frame);
                }

                else if (state_ == STATE_STAGE_SEAT)
                {

                    // Unlike the eventer state, any subState_ other than wait or moving falls
                    // through to the shaking pose.
                    if (subState_ == SUB_STATE_WAIT)/** お客さんが待機状態中である*/
                    {
                        DrawWait(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);
                    }
                    else if (subState_ == SUB_STATE_MOVING)/** お客さんが移動状態中である*/
                    {
                        DrawSwingBody(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);
                    }
                    else/** あとは全部手を挙げている状態を表す*/
                    {
                        DrawShake(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);
                    }
                }

                else if (state_ == STATE_HAIRCUT)
                {
                    DrawWait(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);

                    // Here the chip's layout_ goes in the image slot and -1 in the last slot, the
                    // reverse of the overlay in state 31.
                    apdat_.resChip_.seb[57].DrawFrame(g, dstChip_.x_, dstChip_.y_, apdat_.resChip_.img, dstChip_.layout_, -1);

                }

                else if (state_ == 34)
                {
                    // ReferenceEquals compares identity, so the walk lasts until current_ is the
                    // same object as to_. After that the cleaning pose is shown.
                    if (!ReferenceEquals(current_, to_))
                    {
                        DrawMove(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame, 4);
                    }
                    else
                    {
                        DrawClean(g, x, y, bodyUpper_, head_, direction_, frame);
                    }
                }
                else if (state_ == 17)
                {
                    DrawRest(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);
                }

                else if (state_ == 4)
                {
                    // No hand is drawn; this state's curtain is drawn over the body further down.
                    DrawWait(g, x, y, bodyLower_, bodyUpper_, head_, -1, direction_, type_, frame);
                }
                else if (state_ == 5)
                {
                    DrawWait(g, x, y, bodyLower_, bodyUpper_, head_, -1, direction_, type_, frame);

                    // This runs only during SUB_STATE_CHANGE_JOB. Frames 72 to 95 show seb 118 of
                    // resCom_ 20 pixels above the point, with image (frame - 72) / 4, so frame 80
                    // gives 2 and the last image is 5. It is drawn before the curtain below.
                    if (subState_ == SUB_STATE_CHANGE_JOB && (frame >= 72 && frame < 96))
                    {
                        int image = frame - 72;
                        image /= 4;

                        apdat_.resCom_.seb[118].DrawFrame(g, x, y - 20, apdat_.resCom_.img, image, -1);
                    }
                }
                else if (state_ == 6)
                {
                    DrawWait(g, x, y, bodyLower_, bodyUpper_, head_, -1, direction_, type_, frame);

                    // From frame 20, chara_ draws the cloth change with its own frame counted from
                    // 0. The same part indices are passed as both the before and the after set.
                    if (subState_ == SUB_STATE_CHANGE_CLOTH && frame >= 20)
                    {
                        chara_.DrawChangeCloth(g, x, y, bodyLower_, bodyUpper_, head_,
                                bodyLower_, bodyUpper_, head_, -1, direction_, type_, frame - 20);
                    }
                }
                else
                {
                    // Any state not matched above shows the wait pose with the held item.
                    DrawWait(g, x, y, bodyLower_, bodyUpper_, head_, hand_, direction_, type_, frame);
                }



                /** 自分が引率されているキャラである場合は描画しない */
                if (groupOwner_ == null)
                {

                    // State 4 steps the curtain image by frame_ / 2, capped at 3. frame_ 0 and 1
                    // give 0, 5 gives 2, and anything from 6 gives 3.
                    if (state_ == 4)
                    {
                        int image = frame_ / 2 > 3 ? 3 : frame_ / 2;

                        if (dstChip_ != null)
                        {
                            // SEB_CURTAIN00 picks the curtain sheet by the chip's layout_. It is
                            // drawn at the chip's position, not the person's, and after the body,
                            // so it covers it.
                            apdat_.resChip_.seb[ChipModel.SEB_CURTAIN00[dstChip_.layout_]].DrawFrame(g, dstChip_.x_, dstChip_.y_, apdat_.resChip_.img, image, -1);
                        }

                    }

                    if (state_ == 5 && dstChip_ != null)
                    {
                        // While in state 5, the curtain alternates between images 0 and 1 every 8
                        // values of frame_.
                        apdat_.resChip_.seb[ChipModel.SEB_CURTAIN01[dstChip_.layout_]].DrawFrame(g, dstChip_.x_, dstChip_.y_, apdat_.resChip_.img, (frame_ / 8) % 2, -1);

                        // The job-change effect seb 117 covers frames 20 to 51 with image (frame -
                        // 20) / 4 clamped to 3, so frame 40 gives 5, clamped to 3. Seb 118 from
                        // the block above follows from frame 72.
                        if (subState_ == SUB_STATE_CHANGE_JOB && (frame >= 20 && frame < 52))
                        {
                            int image = frame - 20;
                            image /= 4;
                            if (image > 3)
                            {
                                image = 3;
                            }

                            apdat_.resCom_.seb[117].DrawFrame(g, x, y - 20, apdat_.resCom_.img, image, -1);
                        }
                    }

                    if (state_ == 6 && dstChip_ != null)
                    {
                        // This mirrors state 4: image 3 - min(frame_ / 2, 3) runs 3, 3, 2, 2, 1,
                        // 1, 0 as frame_ counts 0 to 6, then stays 0.
                        int image = frame_ / 2 > 3 ? 3 : frame_ / 2;
                        image = 3 - image;

                        apdat_.resChip_.seb[ChipModel.SEB_CURTAIN00[dstChip_.layout_]].DrawFrame(g, dstChip_.x_, dstChip_.y_, apdat_.resChip_.img, image, -1);
                    }


                    // Effects are drawn last, over the body and any curtain.
                    DrawEffect(g, x, y);
                }
            }
            catch (Exception)
            {
                // Only the type, head and upper-body index are logged; the state is still in
                // GameForm.errLine_ from the start of the call.
                Log.Info("error" + (type_) + "\t" + (head_) + "\t" + (bodyUpper_), null);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="item"></param>
        void DrawBagOnCounter(Graphics g, int x, int y, int item)
        {
            // Layout 0 places the item 9 right and 6 up, and layout 1 13 right and 6 up; any other
            // layout draws at the person's point. item picks the image of seb 25: 0 from state 11
            // and 1 from state 27.
            int posX = x;
            int posY = y;

            int direction = 0;

            if (dstChip_.layout_ == 0)
            {
                posX = x + 9;
                posY = y - 6;
                direction = 0;
            }
            else if (dstChip_.layout_ == 1)
            {
                posX = x + (4 + 8 + 1);
                posY = y - 6;
                direction = 0;
            }
            /*小物を置いた。*/
            apdat_.resCom_.seb[25].DrawFrame(g, posX, posY, apdat_.resCom_.img, item, direction);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        void DrawRappingBox(Graphics g, int x, int y)
        {
            // For layouts 0 and 1 the box starts 24 pixels above the point and drops one pixel per
            // value of frame_, reaching the person's y at frame_ 24. Other layouts draw it at the
            // point itself.
            int posX = x;
            int posY = y;

            int direction = 0;

            if (dstChip_.layout_ == 0)
            {
                posX = x + 6;
                posY = y - 24 + frame_;
                direction = 0;
            }
            else if (dstChip_.layout_ == 1)
            {
                posX = x + 10;
                posY = y - 24 + frame_;
                direction = 0;
            }

            /*小物を置いた。*/
            apdat_.resCom_.seb[25].DrawFrame(g, posX, posY, apdat_.resCom_.img, 2, direction);
        }
        /// <summary>
        /// The item slides one pixel left and one down every 3 frames; with layout 1 and frame 9 it
        /// sits at x + 10, y - 7. Other layouts draw it at the point.
        /// </summary>
        void DrawTakeBag(Graphics g, int x, int y, int frame, int item)
        {
            int posX = x;
            int posY = y;

            int direction = 0;

            if (dstChip_.layout_ == 0)
            {
                posX = x + SCR_ROTATE - 5 - frame / 3;
                posY = y - 9 + 3 + frame / 3;
                direction = 0;
            }

            else if (dstChip_.layout_ == 1)
            {
                posX = x + 11 + 2 - frame / 3;
                posY = y - 8 - 2 + frame / 3;
                direction = 0;
            }

            /*小物を置いた。*/
            apdat_.resCom_.seb[25].DrawFrame(g, posX, posY, apdat_.resCom_.img, item, direction);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="frame"></param>
        void DrawPutBug(Graphics g, int x, int y, int frame, int item)
        {
            // This is the opposite path to DrawTakeBag: one pixel right and one up every 3 frames.
            // With layout 0 and frame 6 it sits at x + 8, y - 5.
            int posX = x;
            int posY = y;

            int direction = 0;

            if (dstChip_.layout_ == 0)
            {
                posX = x + 8 - 2 + frame / 3;
                posY = y - 4 + 1 - frame / 3;
                direction = 0;
            }
            else if (dstChip_.layout_ == 1)
            {
                posX = x + 4 + 4 + frame / 3;
                posY = y - 1 - 1 - frame / 3;
                direction = 0;
            }

            /*小物を置いた。*/
            apdat_.resCom_.seb[25].DrawFrame(g, posX, posY, apdat_.resCom_.img, item, direction);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="img_head"></param>
        /// <param name="direction"></param>
        /// <param name="type"></param>
        public void DrawWait(Graphics g, int x, int y
            , int img_body_lower, int img_body_upper, int img_head, int seb_hand
            , int direction, int type, int frame)
        {
            // Parts come from Character's tables by direction. A held item switches the upper body
            // to MOVE01 even for type 1, overriding the clerk body set just above; DrawMove keeps
            // the clerk body instead.
            int body_lower = Character.SEB_BODY_LOWER_MOVE[direction];
            int body_upper = Character.SEB_BODY_UPPER_MOVE00[direction];

            if (type == 1)
            {
                body_upper = Character.SEB_BODY_MOVE_CLERK[direction];
            }

            if (seb_hand != -1)
            {
                body_upper = Character.SEB_BODY_UPPER_MOVE01[direction];
            }

            int head = Character.SEB_HEAD_MOVE[direction];

            //後ろ首から手を上げる途中の絵、持っているとき
            if (seb_hand != -1)
            {
                // Facing 0 or 3, the item is drawn before the body so the body covers it. Sheets
                // 110 and 111 are left out here and drawn after the body below in every direction.
                if (direction == 0 || direction == 3)
                {
                    if (seb_hand != 110 && seb_hand != 111)
                    {
                        apdat_.resCom_.seb[seb_hand].DrawFrame(g, x, y, apdat_.resCom_.img, direction, -1);
                    }
                }
            }

            if (type != 1)
            {
                // All parts use image 0, so the pose is still; only sheets 110 and 111 animate.
                apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[body_lower], apdat_.resBodyLower_.img[img_body_lower], 0);
            }
            apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[body_upper], apdat_.resBodyUpper_.img[img_body_upper], 0);
            apdat_.DrawSeb(g, x, y, apdat_.resHead_.seb[head], apdat_.resHead_.img[img_head], 0);

            // Facing 1 or 2, any held item goes on top. Sheets 110 and 111 go on top in every
            // direction, alternating images every 4 frames, with direction in the last slot.
            if (((seb_hand != -1) && (direction == 1 || direction == 2)) || (seb_hand == 110 || seb_hand == 111))
            {
                //カメラ
                if (seb_hand == 110 || seb_hand == 111)
                {
                    apdat_.resCom_.seb[seb_hand].DrawFrame(g, x, y, apdat_.resCom_.img, (frame / 4) % 2, direction);
                }
                else
                {
                    apdat_.resCom_.seb[seb_hand].DrawFrame(g, x, y, apdat_.resCom_.img, direction, -1);
                }
            }
        }


        /// <summary>
        /// timingは、移動速度
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="img_body_lower"></param>
        /// <param name="img_body_upper"></param>
        /// <param name="img_head"></param>
        /// <param name="seb_hand"></param>
        /// <param name="direction"></param>
        /// <param name="type"></param>
        /// <param name="frame"></param>
        /// <param name="timing"></param>
        public void DrawMove(Graphics g, int x, int y
            , int img_body_lower, int img_body_upper, int img_head, int seb_hand
            , int direction, int type, int frame, int timing)
        {
            // Part selection matches DrawWait, except that type 1 keeps the clerk upper body even
            // when holding an item.
            int body_lower = Character.SEB_BODY_LOWER_MOVE[direction];
            int body_upper = Character.SEB_BODY_UPPER_MOVE00[direction];

            if (type == 1)
            {
                body_upper = Character.SEB_BODY_MOVE_CLERK[direction];
            }
            else if (seb_hand != -1)
            {
                body_upper = Character.SEB_BODY_UPPER_MOVE01[direction];
            }
            int head = Character.SEB_HEAD_MOVE[direction];

            //後ろ首から手を上げる途中の絵、持っているとき
            if (seb_hand != -1)
            {
                if (direction == 0 || direction == 3)
                {
                    if (seb_hand != 110 && seb_hand != 111)
                    {
                        // The item behind the body bobs with the head, one pixel down on every
                        // other timing step.
                        apdat_.resCom_.seb[seb_hand].DrawFrame(g, x, y + frame / timing % 2, apdat_.resCom_.img, direction, -1);
                    }
                }
            }

            if (type != 1)
            {
                // Body images cycle through 4 steps, one step per timing frames. With timing 4 and
                // frame 13, 13 / 4 = 3 gives image 3, and the head and front items sit one pixel
                // lower.
                apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[body_lower], apdat_.resBodyLower_.img[img_body_lower], (frame / timing) % 4);
            }
            apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[body_upper], apdat_.resBodyUpper_.img[img_body_upper], (frame / timing) % 4);
            apdat_.DrawSeb(g, x, y + (frame / timing) % 2, apdat_.resHead_.seb[head], apdat_.resHead_.img[img_head], 0);

            if (((seb_hand != -1) && (direction == 1 || direction == 2)) || (seb_hand == 110 || seb_hand == 111))
            {
                //カメラ
                if (seb_hand == 110 || seb_hand == 111)
                {
                    apdat_.resCom_.seb[seb_hand].DrawFrame(g, x, y + (frame / timing) % 2, apdat_.resCom_.img, (frame / timing) % 2, direction);
                }
                else
                {
                    apdat_.resCom_.seb[seb_hand].DrawFrame(g, x, y + (frame / timing) % 2, apdat_.resCom_.img, direction, -1);
                }
            }
        }

        public void DrawSwingBody(Graphics g, int x, int y, int img_body_lower, int img_body_upper, int img_head, int seb_hand, int direction, int type, int frame)
        {
            // A held item only changes the upper-body sheet here, and none is drawn. The lower
            // body stays still while upper body and head bob one pixel together every 8 frames.
            int body_lower = Character.SEB_BODY_LOWER_MOVE[direction];
            int body_upper = Character.SEB_BODY_UPPER_MOVE00[direction];

            if (type == 1)
            {
                body_upper = Character.SEB_BODY_MOVE_CLERK[direction];
            }

            if (seb_hand != -1)
            {
                body_upper = Character.SEB_BODY_UPPER_MOVE01[direction];
            }
            int head = Character.SEB_HEAD_MOVE[direction];

            if (type != 1)
            {
                apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[body_lower], apdat_.resBodyLower_.img[img_body_lower], 0);
            }
            apdat_.DrawSeb(g, x, y + (frame / 8) % 2, apdat_.resBodyUpper_.seb[body_upper], apdat_.resBodyUpper_.img[img_body_upper], 0);
            apdat_.DrawSeb(g, x, y + (frame / 8) % 2, apdat_.resHead_.seb[head], apdat_.resHead_.img[img_head], 0);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="img_body_lower"></param>
        /// <param name="img_body_upper"></param>
        /// <param name="img_head"></param>
        /// <param name="seb_hand"></param>
        /// <param name="direction"></param>
        /// <param name="type"></param>
        /// <param name="frame"></param>
        public void DrawRest(Graphics g, int x, int y
            , int img_body_lower, int img_body_upper, int img_head, int seb_hand
            , int direction, int type, int frame)
        {
            // trace records how far drawing got, and the catch below logs it with the lower-body
            // indices.
            int trace = 0;
            int body_lower = Character.SEB_BODY_LOWER_MOVE[direction];
            int body_upper = Character.SEB_BODY_UPPER_MOVE00[direction];

            try
            {
                if (type == 1)
                {
                    body_upper = Character.SEB_BODY_MOVE_CLERK[direction];
                }

                if (seb_hand != -1)
                {
                    body_upper = Character.SEB_BODY_UPPER_MOVE01[direction];
                }

                trace = 10;
                // step is 0 for one 10-frame slot out of every 80. During that slot the head turns
                // to the paired direction (0 with 3, 1 with 2). The body keeps the original
                // direction.
                int step = (frame / 10) % 8;

                int next_dir = direction;

                if (direction == 0)
                {
                    if (step == 0)
                    {
                        next_dir = 3;
                    }
                    else
                    {
                        next_dir = 0;
                    }
                }
                else if (direction == 3)
                {
                    if (step == 0)
                    {
                        next_dir = 0;
                    }
                    else
                    {
                        next_dir = 3;
                    }
                }
                else if (direction == 1)
                {
                    if (step == 0)
                    {
                        next_dir = 2;
                    }
                    else
                    {
                        next_dir = 1;
                    }
                }
                else if (direction == 2)
                {
                    if (step == 0)
                    {
                        next_dir = 1;
                    }
                    else
                    {
                        next_dir = 2;
                    }
                }
                trace = 20;

                int head = Character.SEB_HEAD_MOVE[next_dir];

                trace = 30;
                //後ろ首から手を上げる途中の絵、持っているとき
                if (seb_hand != -1)
                {
                    if (direction == 0 || direction == 3)
                    {
                        // Unlike DrawWait, sheets 110 and 111 get no special case. Every held item
                        // is drawn behind for directions 0 and 3 and in front for 1 and 2, with
                        // image = direction.
                        apdat_.resCom_.seb[seb_hand].DrawFrame(g, x, y, apdat_.resCom_.img, direction, -1);
                    }
                }
                trace = 40;



                if (type != 1)
                {
                    // All parts use image 0, so only the head's direction changes over time.
                    apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[body_lower], apdat_.resBodyLower_.img[img_body_lower], 0);
                }
                trace = 50;
                apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[body_upper], apdat_.resBodyUpper_.img[img_body_upper], 0);
                trace = 60;
                apdat_.DrawSeb(g, x, y, apdat_.resHead_.seb[head], apdat_.resHead_.img[img_head], 0);
                trace = 70;


                //後ろ首手を上げる途中の絵、持っているとき
                if (seb_hand != -1)
                {
                    if (direction == 1 || direction == 2)
                    {
                        apdat_.resCom_.seb[seb_hand].DrawFrame(g, x, y, apdat_.resCom_.img, direction, -1);
                    }
                }

                trace = 80;


            }
            catch (Exception)
            {
                // The exception is swallowed after logging, so parts drawn before the failure
                // remain drawn.
                Log.Info("trace:" + (type_) + "\t" + (trace) + "\t" + (img_body_lower) + "\t" + (body_lower), null);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="img_body_upper"></param>
        /// <param name="img_head"></param>
        /// <param name="direction"></param>
        /// <param name="frame"></param>
        public void DrawClean(Graphics g, int x, int y, int img_body_upper, int img_head
            , int direction, int frame)
        {
            // The cleaning pose draws no lower body, whatever the type. The upper body alternates
            // images every 8 frames and the head rises one pixel in step, so frames 8 to 15 show
            // image 1 with the head at y - 1.
            int body_upper = Character.SEB_BODY_UPPER_CLEAN[direction];
            int head = Character.SEB_HEAD_CLEAN[direction];

            apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[body_upper], apdat_.resBodyUpper_.img[img_body_upper], (frame / 8) % 2);
            apdat_.DrawSeb(g, x, y - (frame / 8) % 2, apdat_.resHead_.seb[head], apdat_.resHead_.img[img_head], 0);
        }



        public void DrawCleaner(Graphics g, int x, int y, int img_body_upper, int img_head, int direction, int frame)
        {
            // There are four upper-body images, one per 4 frames, and the head drops one pixel on
            // odd steps. Frame 4 gives image 1 with the head at y + 1.
            int body_upper = Character.SEB_BODY_UPPER_CLEANER[direction];
            int head = Character.SEB_HEAD_CLEANER[direction];

            apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[body_upper], apdat_.resBodyUpper_.img[img_body_upper], (frame / 4) % 4);
            apdat_.DrawSeb(g, x, y + (frame / 4) % 2, apdat_.resHead_.seb[head], apdat_.resHead_.img[img_head], 0);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="img_head"></param>
        /// <param name="direction"></param>
        /// <param name="type"></param>
        public void DrawShake(Graphics g, int x, int y
            , int img_body_lower, int img_body_upper, int img_head, int seb_hand
            , int direction, int type, int frame)
        {
            // seb_hand is accepted but not used. Upper body and head move in opposite phase: image
            // 0 puts the head at y + 1, and image 1 puts it at y.
            int body_lower = Character.SEB_BODY_LOWER_MOVE[direction];
            int body_upper = Character.SEB_BODY_UPPER_SHAKE[direction];

            int head = Character.SEB_HEAD_SHAKE[direction];

            if (type == 1)
            {
                body_upper = Character.SEB_BODY_SHAKE_CLERK[direction];
            }

            if (type != 1)
            {
                apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[body_lower], apdat_.resBodyLower_.img[img_body_lower], 0);
            }
            apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[body_upper], apdat_.resBodyUpper_.img[img_body_upper], (frame / 8) % 2);
            apdat_.DrawSeb(g, x, y + 1 - (frame / 8) % 2, apdat_.resHead_.seb[head], apdat_.resHead_.img[img_head], 0);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="img_body_lower"></param>
        /// <param name="img_body_upper"></param>
        /// <param name="img_head"></param>
        /// <param name="seb_hand"></param>
        /// <param name="direction"></param>
        /// <param name="type"></param>
        /// <param name="frame"></param>
        public void DrawPickCloth(Graphics g, int x, int y
            , int img_body_lower, int img_body_upper, int img_head, int seb_hand
            , int direction, int type, int frame)
        {
            // The last basket entry supplies both the count and the cloth icon. With an empty
            // basket, only the body is drawn.
            BasketItem bskItm = null;
            Cloth cloth = null;

            if (basket_.Size() > 0)
            {
                bskItm = (BasketItem)basket_.LastElement();
                cloth = bskItm.cloth_;

                // int.MaxValue means no position; facing 1 or 2, the icons are drawn after the
                // body instead.
                int posX = int.MaxValue, posY = int.MaxValue;
                if (direction == 0)
                {
                    posX = x;
                    posY = y - 23;
                }
                else if (direction == 3)
                {
                    posX = x - (55 - 35);
                    posY = y - 23;
                }

                if (posX != int.MaxValue)
                {
                    // Icon i appears at frame 5 * i and rises 2 pixels per frame up to 12 pixels.
                    // It disappears once icon i + 1 has been up for 6 frames, while the last icon
                    // stays. With count 3 at frame 12, only icons 1 and 2 show, 12 and 4 pixels
                    // up.
                    for (int i = 0; i < bskItm.count_; i++)
                    {
                        if (i * 5 > frame)
                        {
                            continue;
                        }
                        if (i + 1 < bskItm.count_ && frame - (i + 1) * 5 >= 6)
                        {
                            continue;
                        }

                        int getFrame = (frame - (i) * 5);
                        if (getFrame > 6)
                        {
                            getFrame = 6;
                        }

                        /*服を渡す。*/
                        apdat_.resCom_.seb[23].DrawFrame(g, posX, posY - (getFrame * 2), apdat_.resCom_.img, cloth.icon_, -1);
                    }
                }


            }

            int body_lower = Character.SEB_BODY_LOWER_MOVE[direction];
            int body_upper = Character.SEB_BODY_UPPER_SHAKE[direction];

            int head = Character.SEB_HEAD_SHAKE[direction];

            if (type == 1)
            {
                body_upper = Character.SEB_BODY_SHAKE_CLERK[direction];
            }

            if (type != 1)
            {
                apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[body_lower], apdat_.resBodyLower_.img[img_body_lower], 0);
            }
            // The upper body switches from image 0 to image 1 at frame 8 and then holds.
            apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[body_upper], apdat_.resBodyUpper_.img[img_body_upper], frame < 8 ? 0 : 1);
            apdat_.DrawSeb(g, x, y, apdat_.resHead_.seb[head], apdat_.resHead_.img[img_head], 0);

            //後ろ首から手を上げる途中の絵、持っているとき
            if (basket_.Size() > 0)
            {
                // This is front placement for directions 1 and 2; bskItm was set above under the
                // same non-empty basket test.
                int posX = int.MaxValue, posY = int.MaxValue;
                if (direction == 1)
                {
                    posX = x + 5;
                    posY = y - 21;
                }
                else if (direction == 2)
                {
                    posX = x - (55 - 35) + 2;
                    posY = y - 21;
                }
                if (posX != int.MaxValue)
                {
                    for (int i = 0; i < bskItm.count_; i++)
                    {
                        if (i * 5 > frame)
                        {
                            continue;
                        }
                        if (i + 1 < bskItm.count_ && frame - (i + 1) * 5 >= 6)
                        {
                            continue;
                        }
                        int getFrame = (frame - (i) * 5);
                        if (getFrame > 6)
                        {
                            getFrame = 6;
                        }

                        /*渡した方向。*/
                        apdat_.resCom_.seb[23].DrawFrame(g, posX, posY - getFrame * 2, apdat_.resCom_.img, cloth.icon_, -1);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="img_body_lower"></param>
        /// <param name="img_body_upper"></param>
        /// <param name="img_head"></param>
        /// <param name="goods"></param>
        /// <param name="direction"></param>
        /// <param name="type"></param>
        /// <param name="frame"></param>
        public void DrawSeize(Graphics g, int x, int y, int img_body_lower, int img_body_upper, int img_head, int goods
            , int direction, int type, int frame)
        {
            // exFrame is 0 for frames 0 to 7 and 1 from frame 8 on. The % 2 would return to 0 at
            // frame 16, but the check below holds it at 1.
            int exFrame = (frame / 8) % 2;

            if ((frame / 8) > 1)
            {
                exFrame = 1;
            }

            // Seb 80 is drawn before the body with goods in the last slot, raised one pixel once
            // exFrame is 1.
            apdat_.resCom_.seb[80].DrawFrame(g, x + 4, y - SCR_CLEANER - exFrame, apdat_.resCom_.img, exFrame, goods);

            int body_lower = Character.SEB_BODY_LOWER_MOVE[direction];
            int body_upper = Character.SEB_BODY_UPPER_SHAKE[direction];

            int head = Character.SEB_HEAD_SEIZE[direction];

            if (type == 1)
            {
                body_upper = Character.SEB_BODY_SHAKE_CLERK[direction];
            }

            if (type != 1)
            {
                apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[body_lower], apdat_.resBodyLower_.img[img_body_lower], 0);
            }
            apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[body_upper], apdat_.resBodyUpper_.img[img_body_upper], exFrame);
            apdat_.DrawSeb(g, x, y, apdat_.resHead_.seb[head], apdat_.resHead_.img[img_head], exFrame);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="img_body_lower"></param>
        /// <param name="img_body_upper"></param>
        /// <param name="img_head"></param>
        /// <param name="seb_hand"></param>
        /// <param name="direction"></param>
        /// <param name="type"></param>
        /// <param name="frame"></param>
        public void DrawHandUP(Graphics g, int x, int y
            , int img_body_lower, int img_body_upper, int img_head, int seb_hand
            , int direction, int type, int frame)
        {
            //商品パスに変更するときに見えてしまう
            if (dstChip_ != null && dstChip_.model_.buildCategory_ == 0 && dstChip_.cloth_ != null)
            {
                // The icon is shown only when the target chip's model has buildCategory_ 0 and a
                // cloth set. It sits 24 pixels above the point and drops a pixel on odd frames.
                apdat_.resCom_.seb[23].DrawFrame(g, x, y - 24 - frame % 2, apdat_.resCom_.img, dstChip_.cloth_.icon_, -1);
            }

            int body_lower = Character.SEB_BODY_LOWER_MOVE[direction];
            int body_upper = Character.SEB_BODY_UPPER_SHAKE[direction];

            int head = Character.SEB_HEAD_SHAKE[direction];

            if (type == 1)
            {
                body_upper = Character.SEB_BODY_SHAKE_CLERK[direction];
            }

            if (type != 1)
            {
                apdat_.DrawSeb(g, x, y, apdat_.resBodyLower_.seb[body_lower], apdat_.resBodyLower_.img[img_body_lower], 0);
            }
            // Callers pass 0 or 1, so frame % 2 picks one still pose. 0 gives upper-body image 0
            // with the head at y + 1, and 1 gives image 1 with the head at y.
            apdat_.DrawSeb(g, x, y, apdat_.resBodyUpper_.seb[body_upper], apdat_.resBodyUpper_.img[img_body_upper], frame % 2);
            apdat_.DrawSeb(g, x, y + 1 - frame % 2, apdat_.resHead_.seb[head], apdat_.resHead_.img[img_head], 0);
        }
    }
}

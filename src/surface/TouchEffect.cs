/*
 * A short-lived touch feedback effect. It is created at a touch point with a kind id and an
 * optional argument. Frame advances it by integrating velocity and acceleration, and returns true
 * once 400 ms have passed. Draw paints a sprite that grows and fades around the point, measured in
 * 50 ms steps from time_. Kinds ID_HUMAN and ID_MAPCHIP draw nothing.
 */
using bririlin.unity.debug;
using bririlin.unity.ui;

namespace surface {

	/// <summary>
	/// タッチ時エフェクト。
	/// </summary>
	public class TouchEffect {
		
		/// <summary>表示位置X、center。</summary>
		public float x_;
		/// <summary>表示位置Y、center。</summary>
		public float y_;
		/// <summary>表示位置移動速度X、center。</summary>
		public float vx_;
		/// <summary>表示位置移動速度Y、center。</summary>
		public float vy_;
		/// <summary>表示位置移動加速度X、center。</summary>
		public float ax_;
		/// <summary>表示位置移動加速度Y、center。</summary>
		public float ay_;
		/// <summary>出現した時間。</summary>
		public long time_;
		
		/// <summary>前回の処理時間。</summary>
		internal long lastFrameTime_;
		
		/// <summary>配置キー。</summary>
		public long key_;
		
		/// <summary>ID</summary>
		public int id_;
		
		/// <summary>引数。</summary>
		public object arg_;
		
		public const int ID_BUTTON = 0;
		
		public const int ID_BUILDTAB = 1;
		
		public const int ID_HUMAN = 2;
		
		public const int ID_MAPCHIP = 3;
		
		/// <summary>ウインドウボタン。</summary>
		public const int ID_WNDBTN = 4;
		
		public bririlin.unity.surface.SurfaceBase surface_;
		
		public TouchEffect(bririlin.unity.surface.SurfaceBase surface, int id, float x, float y, bririlin.unity.surface.TouchComponent component) : this(surface, id, x, y, component, null) {
		}
		
		/// <summary>
		/// コンストラクタ。
			/// </summary>
		public TouchEffect(bririlin.unity.surface.SurfaceBase surface, int id, float x, float y, bririlin.unity.surface.TouchComponent component, object arg) {
			this.surface_ = surface;
			this.id_ = id;
			this.x_ = x;
			this.y_ = y;
			// Both timestamps start equal so the first Frame measures its time step from
			// construction.
			this.time_ = this.lastFrameTime_ = java.lang.JSystem.CurrentTimeMillis();
			this.arg_ = arg;
			if (component != null) {
				// With no component, key_ keeps its default of 0.
				this.key_ = component.GetKey();
			}
		}

		/// <summary>
		/// 処理。
			/// </summary>
		public bool Frame() {
			int duration = 8;
			// The elapsed milliseconds are cast to int first, then divided as integers: 130 ms
			// gives step 2, and step 8 (400 ms) ends the effect.
			int v = (int)(java.lang.JSystem.CurrentTimeMillis() - this.time_) / 50;
			if (v >= duration) {
				return true;
			}
			double v0 = this.vx_;
			double v1 = this.vy_;
			// Seconds since the previous Frame, so velocity is in units per second.
			double dtime = (java.lang.JSystem.CurrentTimeMillis() - this.lastFrameTime_) / 1000.0;
			
			//移動
			this.x_ += (float)(this.vx_ * dtime);
			this.y_ += (float)(this.vy_ * dtime);
			this.vx_ += (float)(this.ax_ * dtime);
			this.vy_ += (float)(this.ay_ * dtime);
			
			// If acceleration flips the sign of the velocity within a step, the velocity is
			// clamped to zero, so deceleration stops the motion instead of reversing it.
			if ((v0 >= 0.0 && this.vx_ < 0) || (this.vx_ >= 0 && v0 < 0.0)) {
				this.vx_ = 0;
			}
			if ((v1 >= 0.0 && this.vy_ < 0) || (this.vy_ >= 0 && v1 < 0.0)) {
				this.vy_ = 0;
			}

			// Updated only after integration, so the next step's dtime covers exactly the gap
			// between calls.
			this.lastFrameTime_ = java.lang.JSystem.CurrentTimeMillis();
			return false;
		}

		/// <summary>
		/// 描画。
			/// </summary>
		public void Draw(Graphics g) {
			// The surface scale ratio is a percentage, so 100 means 1.0.
			float exp = this.surface_.GetScaleRatio() / 100.0f;
			int v = (int)(java.lang.JSystem.CurrentTimeMillis() - this.time_) / 50;
			if (id_ == ID_BUTTON) {
				// Expects arg[0] to be an Image and arg[1] to hold width, height and a four-value
				// source rectangle, rounded to int below.
				object[] arg = (object[])arg_;
				Image img = (Image)arg[0];
				float[] coord = (float[])arg[1];
				// Alpha starts at 160 and loses 18 per step, so at step 7 it is 34.
				int a = 160 - 18 * v;
				if (a <= 0) {
					return;
				}

				// Grows 2.5 units per step, and half the growth is subtracted from the position to
				// keep it centred: step 4 at scale 1 widens by 10 and shifts left 5.
				float sx = 2.5f * v * exp;
				float sy = 2.5f * v * exp;
				float x = this.surface_.GetX() + this.x_ * exp - (sx / 2);
				float y = this.surface_.GetY() + this.y_ * exp - (sy / 2);
				float w = coord[0] * exp;
				float h = coord[1] * exp;
				g.SetRenderMode(1, a, 255 - a);
				g.DrawScaledImage(img, x, y, w + sx, h + sy, (int)(coord[2] + 0.5f), (int)(coord[3] + 0.5f), (int)(coord[4] + 0.5f), (int)(coord[5] + 0.5f));
				g.SetRenderMode(0, 255, 0);

			} else if (id_ == ID_BUILDTAB) {
				main.AppData ad = main.AppData.GetInstance();
				
				// Sprite data: [1] image index, [2]-[5] source rectangle, [6]-[7] offset from the
				// touch point.
				int[] crd =ad.resCom_.seb[75].GetSprite(1, 0);
	
				int a = 180 - 20 * v;
				if (a <= 0) {
					return;
				}
				
				float sx = 3 * v * exp;
				float sy = 3 * v * exp;
				float x = this.surface_.GetX() + (this.x_ + crd[6]) * exp - (sx / 2);
				float y = this.surface_.GetY() + (this.y_ + crd[7]) * exp - (sy / 2);
				float w = crd[4] * exp;
				float h = crd[5] * exp;
				g.SetRenderMode(1, a, 255 - a);
				g.DrawScaledImage(ad.resCom_.img[crd[1]], x, y, w + sx, h + sy, crd[2], crd[3], crd[4], crd[5]);
				g.SetRenderMode(0, 255, 0);
			} else if (id_ == ID_HUMAN) {
			} else if (id_ == ID_MAPCHIP) {
			} else if (id_ == ID_WNDBTN) {
				//タップ時のエフェクト。

				main.AppData ad = main.AppData.GetInstance();
				
				object[] arg= (object[])arg_;
                // arg[0] is a boxed sprite number within sheet 132.
                int id = ((java.lang.JInteger)arg[0]).IntValue();
	
				int[] crd = ad.resCom_.seb[132].GetSprite(id, 0);
	
				int a= 180 - 20 * v;
				if (a <= 0) {
					return;
				}
				
				float sx = 3 * v * exp;
				float sy = 3 * v * exp;
				float ax = crd[6];
				float ay = crd[7];
				
				// The sprite offset is added after scaling here, unlike the build tab case.
				float x = this.surface_.GetX() + (this.x_ * exp + ax) - (sx / 2);
				float y = this.surface_.GetY() + (this.y_ * exp + ay) - (sy / 2);
				float w = crd[4] * exp;
				float h = crd[5] * exp;
				
				// Sprites 1 and 3 are raised a fixed 12 units, not scaled.
				if (id == 1) {
					y -= 12;
				} else if (id == 3) {
					y -= 12;
				}
				
				g.SetRenderMode(1, a, 255 - a);
				ad.DrawSebScale(g, (int)(x), (int)(y), (int)(w + sx), (int)(h + sy), ad.resCom_.seb[132], id, crd[2], crd[3], crd[4], crd[5]);
				g.SetRenderMode(0, 255, 0);
			}
		}
	}
}

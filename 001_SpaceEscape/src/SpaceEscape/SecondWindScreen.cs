/*
 * Runs the second-wind minigame shown over a level: three RepairCircle markers orbit the screen
 * centre, and each tap or Enter press stops the highlighted one, which counts only if it lands
 * within 50 units of its fixed goal spot. Stopping all three in order, or accepting the message
 * after a reward ad, calls Succeed and raises OnSuccess; a single miss calls Fail and raises
 * OnFailure. While up, the screen switches the level's IsPausable off and restores it on exit.
 * RepairCircleOrbit builds a triangle ring on the GPU for each circle's path, and RepairCircle
 * tints its orbit whenever its DisplayColor changes.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Controls;
using VerticesEngine.Graphics;
using VerticesEngine.Input.Events;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.Monetization.Ads;
using SpaceEscape.UI;

namespace SpaceEscape
{
	/// <summary>
	/// The scene where the player taps to repair the ship for a second wind.
	/// </summary>
	public class SecondWindScreen : vxMenuBaseScreen
    {
		/// <summary>
		/// Occurs when the repair succeeds
		/// </summary>
		public event EventHandler<EventArgs> OnSuccess;

		/// <summary>
		/// Occurs when the repair fails
		/// </summary>
		public event EventHandler<EventArgs> OnFailure;

		//Declare member variables
		private LevelScreenBaseClass Level;
		private Vector2 Center;
		Rectangle SprtShtLoc = new Rectangle(0, 192,  63, 63);
		/// <summary>
		/// SprtShtLocUnder is reassigned to the Cloud1 bounds on every Draw, so this starting
		/// rectangle only holds until the first frame.
		/// </summary>
		Rectangle SprtShtLocUnder = new Rectangle(128, 192, 63, 63);
		private string text = "TAP";
		/// <summary>
		/// Circles are tapped in array order; RepairCircleIndex selects the one currently
		/// highlighted.
		/// </summary>
		private RepairCircle[] repairCircles;
		private SpriteFont font;
		private Vector2 size;
        private vxButtonControl rewardAdButton;
		private vxMessageBox rewardMsgBx;
		/// <summary>
		/// Keeps the reward button disabled until the main input has been seen released once, so a
		/// press still held when the screen opens cannot click it.
		/// </summary>
		private bool firstUp = true;
		/// <summary>
		/// Index of the circle awaiting a tap: 0 to 2 while playing, 3 after the last good tap, and
		/// set to 10 by Succeed and Fail so no further tap or reward is accepted.
		/// </summary>
		private int RepairCircleIndex = 0;
		/// <summary>
		/// Drives the tap burst: reset to 0 on each tap and moved back up in Draw, with the burst
		/// drawn only while it is below 1.
		/// </summary>
		private float TapPress = 1f;

		public SecondWindScreen(LevelScreenBaseClass Level) : base("Tap To Repair")
        {
            this.Level = Level;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

		/// <summary>
		/// Loads all the assets for this scene.
		/// </summary>
        public override void LoadContent()
		{
			//Run the base Load Content
			base.LoadContent();

            // The circles and orbits take the same viewport centre in their constructors, so
            // everything drawn here shares one pivot.
            Center = Viewport.Bounds.Center.ToVector2();
			font = vxGUITheme.Fonts.Size16;
			size = font.MeasureString(text);
			// Radii 100, 150 and 200 give nested rings and the middle one turns the other way;
			// each goal angle is seeded from Radius*RotSpeed, so the goal spots are the same every
			// time the screen opens.
			repairCircles = new RepairCircle[]
				{
				new RepairCircle(100f,1.25f),
				new RepairCircle(150f,1.50f,false),
				new RepairCircle(200f,1.75f),
				};

			// Pausing is blocked while the minigame runs; Succeed, UnloadContent and a click on
			// the reward button set it back to true.
			Level.IsPausable = false;

			//Creates a reward button
			Vector2 position = new Vector2(vxScreen.Width / 2,vxScreen.Height *2/3);
			rewardAdButton = new FlashingButton("Or Watch a\nReward Ad", position);
			// Clicking re-enables pausing while the ad and its message box are up; dismissing the
			// box with Back runs OnRewardDialogCancle, which blocks pausing again.
			rewardAdButton.Clicked += (c, e) =>
			{
				Level.IsPausable = true;
				rewardMsgBx = vxMessageBox.Show("Extra Life Reward", "Watch the reward ad or \nClick to go back", vxEnumButtonTypes.OK);
				rewardMsgBx.OKButton.Text = "Back";
				rewardMsgBx.Accepted += OnRewardDialogCancle;

				vxAdManager.ShowRewardAd();
				// The handler is detached first so it is attached only once; it is removed when a
				// reward arrives or the screen unloads.
				vxAdManager.RewardReceived -= OnRewardReceived;
				vxAdManager.RewardReceived += OnRewardReceived;
			};

            // The bounds are replaced by GetBorder's result before positioning, so the Width used
            // below is the bordered one.
            rewardAdButton.Bounds = rewardAdButton.Bounds.GetBorder(vxLayout.GetScaledWidth(16), vxLayout.GetScaledWidth(32));
			// This placement only holds until the first Draw, which recomputes the position every
			// frame with a half-width offset on both platforms.
			if (vxEngine.PlatformType == vxPlatformHardwareType.Phone)
				rewardAdButton.Position = new Vector2(vxScreen.Width / 2 - rewardAdButton.Width/2, vxScreen.Height / 4);
			else
				rewardAdButton.Position = new Vector2(vxScreen.Width / 2 - rewardAdButton.Width/4, vxScreen.Height / 5);

			rewardAdButton.IsEnabled = false;
			UIManager.Add(rewardAdButton);
		}

		private void OnRewardDialogCancle(object sender, PlayerIndexEventArgs e)
		{
			// Detached so that a later click on the reward button, which attaches it again, does
			// not run it twice.
			rewardMsgBx.Accepted -= OnRewardDialogCancle;
			Level.IsPausable = false;
		}

		private void OnRewardReceived(string arg1, int arg2)
		{
			// Closes the reward dialog if one was opened and detaches this handler, so each
			// delivered reward is handled once.
			rewardMsgBx?.ExitScreen();
			vxAdManager.RewardReceived -= OnRewardReceived;
			// After Succeed or Fail the index is 10, so a reward that arrives late does nothing.
			if (RepairCircleIndex >= repairCircles.Length)
				return;
			vxMessageBox.Show("Extra Life Receievd", "Extra Life Received!", vxEnumButtonTypes.OK).Accepted += (c, e) =>
			  {
				  //Run succeed code
				  Succeed();
			  };
		}

		/// <summary>
		/// Updates the scene
		/// </summary>
		public override void Update()
        {
            base.Update();

			if(firstUp && vxInput.IsMainInputUp())
			{
				firstUp = false;
				rewardAdButton.IsEnabled = true;
			}

			// While another screen such as a reward message box has focus, the circles freeze and
			// taps are ignored.
			if (!otherScreenHasFocus)
			{
				foreach (RepairCircle gv in repairCircles)
				{
					// A fixed step of 0.0167 per update is used rather than measured frame time,
					// so circle speed follows the update rate.
					gv.Update(0.0167f);
				}

				//Check input
				if (RepairCircleIndex < repairCircles.Length && !rewardAdButton.HasFocus)
				{
					repairCircles[RepairCircleIndex].DisplayColor = Color.DarkOrange;

					if (vxInput.IsNewMainInputDown() || vxInput.IsNewKeyPress(Keys.Enter))
					{
						TapPress = 0f;
						// Stop freezes this circle and returns its distance from its goal spot;
						// anything over 50 units is a miss and ends the minigame at once.
						if (repairCircles[RepairCircleIndex].Stop() > 50f)
						{
							//Run fail code
							Fail();
							return;
						}
						vxAudioManager.PlaySound(Level.LocalPlayerShip, SoundEffectKey.Coin, 1.0f, 0.0f);
						repairCircles[RepairCircleIndex].DisplayColor = Color.DeepSkyBlue;
						// Advancing moves the orange highlight to the next ring on the following
						// update; reaching 3 finishes the minigame.
						RepairCircleIndex++;
						if (RepairCircleIndex == repairCircles.Length)
						{
							//Run succeed code
							Succeed();
						}
					}
				}
			}
		}

        private void Succeed()
		{
			Level.IsPausable = true;
			// An index past the array length shuts off tap handling in Update and makes
			// OnRewardReceived return early.
			RepairCircleIndex = 10;
			// The message goes to the level's UIManager so it stays visible after this screen
			// exits.
			Level.UIManager.Add(new InGameMessage("Second Wind", "Can't stop never stop",0));
			TransitionOffTime = TimeSpan.FromSeconds(0.5);
			ExitScreen();
			OnSuccess?.Invoke(this, new EventArgs());
		}

		private void Fail()
		{
			vxAudioManager.PlaySound(Level.LocalPlayerShip, SoundEffectKey.SndFxExp1, 1.0f, 0.0f);
			ExitScreen();
			RepairCircleIndex = 10;
			// Every ring, and through DisplayColor every orbit, turns red while the screen
			// transitions off.
			foreach (RepairCircle gv in repairCircles)
			{
				gv.DisplayColor = Color.Red;
			}
			OnFailure?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Draws the scene
		/// </summary>
		public override void Draw()
        {
            base.Draw();
			// Recomputing the position every frame keeps the button horizontally centred and
			// overrides the placement set in LoadContent.
			if (vxEngine.PlatformType == vxPlatformHardwareType.Phone)
				rewardAdButton.Position = new Vector2(vxScreen.Width / 2 - rewardAdButton.Width /2, vxScreen.Height / 4);
			else
				rewardAdButton.Position = new Vector2(vxScreen.Width / 2 - rewardAdButton.Width / 2, vxScreen.Height / 5);

			SprtShtLocUnder = SpriteSheets.GetSpriteInfo(EntitiesKeys.Cloud1).Bounds;
			foreach (RepairCircle gv in repairCircles)
			{
				// Orbits draw straight to the graphics device with their own BasicEffect before
				// the sprite batch begins, so the sprites below are drawn over them.
				gv.orbit.Draw(Level, TransitionAlpha);
			}

			SpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null,Matrix.Identity);
			{
				var bounds = SpriteSheets.GetSpriteInfo(EntitiesKeys.ExplosionCloud1).Bounds;

				SpriteBatch.Draw(SpriteSheets.EntitiesSpriteSheet, Center, bounds, Color.White, 0, bounds.Size.ToVector2()/2, 1.5f, SpriteEffects.None, 0f);
			}

			foreach (RepairCircle gv in repairCircles)
			{
				gv.Draw(TransitionAlpha);
			}
			// After a tap resets TapPress to 0, vxMathHelper.Smooth moves it toward 1.2 each
			// frame.
			TapPress = vxMathHelper.Smooth(TapPress, 1.2f, 8f);

			{
				Color c = Color.White;
				// While TapPress is below 1 a burst fades and grows behind the button: at 0.5 it
				// is drawn at alpha 0.5 and scale 3.5, and the centre tint sits halfway from
				// DeepPink to White.
				if(TapPress < 1f)
				{
					SpriteBatch.Draw(vxGraphics.MainSpriteSheet, Center, SprtShtLocUnder, Color.White * (1f - TapPress), 0, SprtShtLocUnder.Size.ToVector2() / 2, 1f + TapPress * 5f, SpriteEffects.None, 1f);
					c = Color.Lerp(Color.DeepPink, Color.White, TapPress);
				}

				SpriteBatch.Draw(vxGraphics.MainSpriteSheet, Center, SprtShtLoc, c * TransitionAlpha, 0, SprtShtLoc.Size.ToVector2() / 2, 1.5f, SpriteEffects.None, 1f);
				// The label is centred by subtracting half its measured size from the centre
				// point.
				SpriteBatch.DrawString(font, text, Center - size / 2f, Color.Black * TransitionAlpha);
			}
			SpriteBatch.End();
		}

		/// <summary>
		/// Unloads the scene
		/// </summary>
		public override void UnloadContent()
        {
            base.UnloadContent();
            Level.IsPausable = true;
            // Detaching here stops a reward delivered after the screen has gone from running this
            // screen's handler.
            vxAdManager.RewardReceived -= OnRewardReceived;
        }
	}

	/// <summary>
	/// A class to create a repair circle
	/// </summary>
	public class RepairCircle : vxGameObject
	{
		//Declare member variables
		Vector2 Position;
		/// <summary>
		/// Fixed target spot on the ring at angle SetAngle; Stop measures the distance from here.
		/// </summary>
		Vector2 GoalPosition;
		Vector2 Center;
		float Radius;
		float RotSpeed;
		float SetAngle;
		Rectangle SprtShtLoc = new Rectangle(0, 192, 63, 63);
		Rectangle SprtShtLocUnder = new Rectangle(128, 192, 63, 63);
		/// <summary>
		/// Plus or minus 1 from the Clockwise argument, applied as the sign of each rotation step.
		/// </summary>
		float TurnFactor = 1f;
		float Scale = 0.75f;
		bool IsRotateAllowed = true;
		Color _displayColour = Color.White;

		public RepairCircleOrbit orbit;
		/// <summary>
		/// Current angle in radians; it starts at 0, so every circle begins on the +X side of the
		/// centre.
		/// </summary>
		float TotalTime = 0f;


		public RepairCircle(float Radius, float RotSpeed, bool Clockwise = true)
        {
			TurnFactor = Clockwise ? 1 : -1;
			Center = vxScreen.Viewport.Bounds.Center.ToVector2();
			// The seed is (int)(Radius*RotSpeed) with the undoubled speed, e.g. 100*1.25 = 125, so
			// the goal angle repeats on every run; the result can exceed 2π, but CreateRotationZ
			// uses it through sine and cosine, so only its value modulo 2π matters.
			SetAngle = ((float)new Random((int)(Radius * RotSpeed)).NextDouble() * MathHelper.TwoPi) * Radius* RotSpeed;
			this.Radius = Radius;
			// Speed is stored doubled: 1.25 becomes 2.5, so with the 0.0167 step the angle moves
			// about 0.042 radians per update.
			this.RotSpeed = RotSpeed * 2;
			orbit = new RepairCircleOrbit(Radius);

			GoalPosition = Center + Radius * Vector2.Transform(Vector2.UnitX, Matrix.CreateRotationZ(SetAngle));
			SprtShtLoc = SpriteSheets.GetSpriteInfo(EntitiesKeys.ExplosionCloud2).Bounds;
			SprtShtLocUnder = SpriteSheets.GetSpriteInfo(EntitiesKeys.Shield).Bounds;
		}

		/// <summary>
		/// Setting the colour also tints this circle's orbit ring, which is how the highlight,
		/// success and fail colours reach the orbit.
		/// </summary>
		public Color DisplayColor
		{
			get
			{
				return _displayColour; 
			}
			set
			{
				_displayColour = value;
				orbit.DisplayColour = value;
			}
		}

		public void Update(float elapsed)
		{
			if (IsRotateAllowed)
			{
				TotalTime += TurnFactor * elapsed * RotSpeed;  
			}
			// Position is recomputed even when rotation is stopped, so a stopped circle stays at
			// the angle it had when Stop was called.
			Position = Center + Radius * Vector2.Transform(Vector2.UnitX, Matrix.CreateRotationZ(TotalTime));
		}

		void DrawCircle(Vector2 pos, Color color,float ScaleAdjust = 1f)
		{
			vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, pos, SprtShtLoc, color, 0, SprtShtLoc.Size.ToVector2() / 2, Scale * ScaleAdjust, SpriteEffects.None, 1f);
		}

		public void Draw(float alpha)
		{
			//Draws under circle
            vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, GoalPosition, SprtShtLocUnder, DisplayColor * .5f * alpha, 0, SprtShtLoc.Size.ToVector2() / 2, Scale * 1.5f, SpriteEffects.None, 1f);
			//Add one circle for black under the colored circles.
			DrawCircle(Position, Color.Black * alpha, 1.1f);
			DrawCircle(Position, DisplayColor * alpha);
		}

		/// <summary>
		/// Freezes rotation for good, since nothing sets IsRotateAllowed back, and returns the
		/// straight-line distance to the goal: two points 60 degrees apart on a radius-100 ring
		/// give 100.
		/// </summary>
		public float Stop()
		{
			IsRotateAllowed = false;
			Vector2 fourth = GoalPosition - Position;
			Console.WriteLine(fourth.Length());
			return fourth.Length();
		}
	}

	/// <summary>
	/// A class to create an orbit path for repair circles 
	/// </summary>
	public class RepairCircleOrbit : vxGameObject
    {
		// Buffer to hold our vertices
		public DynamicVertexBuffer VertexBuffer;
		public DynamicIndexBuffer IndexBuffer;
		public BasicEffect Effect;
		//These values need to be stored for the DrawIndexedPrimitives call later, when we're ready to draw.
		public int PrimitiveCount, StartIndex, VertexOffset;

		// Our vertices and Indices. We use a List instead of array because it maked looping through and counting the vertices easier
		public List<VertexPositionColor> Vertices = new List<VertexPositionColor>();
		public List<short> Indices = new List<short>();

		//Declare member variables
		Vector2 Center;
		public float thk = 2f;
		public int stride = 5;
		public Color Colour = Color.WhiteSmoke;
		private float Radius = 1;
		/// <summary>
		/// Count of vertices added so far: it starts at 4 for the initial quad, grows by 2 per
		/// AddStep, and Draw passes indcnt - 2 as the triangle count.
		/// </summary>
		private short indcnt = 4;
		public Color DisplayColour = Color.White;

		public RepairCircleOrbit(float Radius)
        {
			Center = vxScreen.Viewport.Bounds.Center.ToVector2();
			this.Radius = Radius;
			// Starts as a quarter-strength black; RepairCircle.DisplayColor replaces it once a
			// colour is set.
			DisplayColour = Color.Black * 0.25f;
			Effect = new BasicEffect(vxGraphics.GraphicsDevice);
			//Create the four initial Vertices.
			Vector2 dir = vxMathHelper.GetRotatedVector(0);
			// The four starting vertices share one point, so the first two triangles have no area
			// and the visible band begins with the first AddStep.
			Vector2 pos = Center + Radius * Vector2.Transform(Vector2.UnitX, Matrix.CreateRotationZ(0));
			Vertices.Add(new VertexPositionColor(new Vector3(pos, 0) + new Vector3(dir * thk, 0), Colour));
			Vertices.Add(new VertexPositionColor(new Vector3(pos, 0) + new Vector3(dir * thk, 0), Colour));
			Vertices.Add(new VertexPositionColor(new Vector3(pos, 0) + new Vector3(dir * thk, 0), Colour));
			Vertices.Add(new VertexPositionColor(new Vector3(pos, 0) + new Vector3(dir * thk, 0), Colour));

			Indices.Add(0);
			Indices.Add(1);
			Indices.Add(2);
			Indices.Add(1);
			Indices.Add(2);
			Indices.Add(3);
			float segmentLength = 0.15707963267948966192313216916398f;
			// The loop runs one segment past TwoPi so the last vertex pair overlaps the first step
			// and the band closes into a full ring.
			for (float angle = 0; angle <= MathHelper.TwoPi + segmentLength; angle += segmentLength)
            {
				pos = Center + Radius * Vector2.Transform(Vector2.UnitX, Matrix.CreateRotationZ(angle));
				AddStep(pos, angle);
            }
			// Buffers are filled once here and Draw only binds them, so later changes to Vertices
			// or Indices do not change what is drawn.
			VertexBuffer = new DynamicVertexBuffer(vxGraphics.GraphicsDevice, typeof(VertexPositionColor), Vertices.ToArray().Length, BufferUsage.None);
			VertexBuffer.SetData(Vertices.ToArray());

			IndexBuffer = new DynamicIndexBuffer(vxGraphics.GraphicsDevice, IndexElementSize.SixteenBits, Indices.ToArray().Length, BufferUsage.None);
			IndexBuffer.SetData(Indices.ToArray());
		}

		public void AddStep(Vector2 Position, float Rotation)
		{
			// Each step adds one vertex pair at Position ± dir*thk, a band 2*thk wide, and two
			// triangles joining it to the previous pair: with indcnt 6 the indices are 2,3,4 and
			// 3,4,5.
			indcnt += 2;
			Vector2 dir = vxMathHelper.GetRotatedVector(Rotation);
			Vertices.Add(new VertexPositionColor(new Vector3(Position, 0) + new Vector3(dir * thk, 0), Colour));
			Vertices.Add(new VertexPositionColor(new Vector3(Position, 0) - new Vector3(dir * thk, 0), Colour));

			Indices.Add((short)(indcnt - 4));
			Indices.Add((short)(indcnt - 3));
			Indices.Add((short)(indcnt - 2));
			Indices.Add((short)(indcnt - 3));
			Indices.Add((short)(indcnt - 2));
			Indices.Add((short)(indcnt - 1));
		}

		public void Draw(LevelScreenBaseClass Scene, float alpha)
		{
			if (VertexBuffer != null)
			{
				vxGraphics.GraphicsDevice.Indices = IndexBuffer;
				vxGraphics.GraphicsDevice.SetVertexBuffer(VertexBuffer);

				Effect.View = Matrix.Identity;
				// View and world are identity, so the ring's screen-space vertex positions pass
				// through the level's first camera projection alone.
				Effect.Projection = Scene.Cameras[0].Projection;
				Effect.World = Matrix.Identity;
				Effect.VertexColorEnabled = true;
				// Vertex colours are multiplied by DiffuseColor, and DisplayColour's own alpha is
				// folded into the effect alpha along with the screen's transition alpha.
				Effect.Alpha = alpha * DisplayColour.A / 255f;
				Effect.DiffuseColor = DisplayColour.ToVector3();
				// The two triangles of each segment wind in opposite directions, so culling would
				// drop half of them.
				vxGraphics.GraphicsDevice.RasterizerState = RasterizerState.CullNone;

				foreach (EffectPass pass in Effect.CurrentTechnique.Passes)
				{
					pass.Apply();
					vxGraphics.GraphicsDevice.DrawIndexedPrimitives(PrimitiveType.TriangleList, VertexOffset, StartIndex, indcnt - 2);
                }
			}
		}

		public void Stop()
        {
		}
	}
}

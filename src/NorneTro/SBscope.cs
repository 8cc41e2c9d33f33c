/*
 * Draws a live signal trace into an in-memory BGRA pixel buffer and copies that buffer into a
 * PictureBox as a bitmap. A second PictureBox below the trace shows a settings bar made of
 * labelled options, each parsed from a "Label:name,value,..." string. The caller loads every
 * option with LoadSettingBar, and the last load draws the bar and the scope once. After that,
 * DrawSignal is called once per sample as Setting.CurrentTime advances. Clicks on the bar step an
 * option's state, and InitSetting copies the chosen value into Setting or into static fields of
 * other classes. Clicks and the wheel on the trace move four threshold levels. SaveSignal records
 * samples to a file through a FileStatus state machine.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace NorneTro
{
	public class SBscope
	{
		public int olda1 = 0;
		public int olda2 = 0;
		public int olda3 = 0;
		public int olda4 = 0;
		/// <summary>
		/// Colour triplet returned by GetPixel; the alpha byte of the buffer is not carried.
		/// </summary>
		public struct Pixel
		{
			public byte Red,Green, Blue;
		}
		/// <summary>
		/// The first constructor sizes these arrays: Line to 16, Backup to 1,000,000, and Max, Min,
		/// MaxTime, MinTime and Slope to 5 each. The "Line" option sets ActiveLine.
		/// </summary>
		public struct Analysis_Setting 
		{
			public int ActiveLine;
			public int[] Line;
			public int[] Backup;
			public int BackupPointer;
			public int [] Max, Min, MaxTime, MinTime, Slope;
		}
		public Analysis_Setting Analysis = new Analysis_Setting();
		
		/// <summary>
		/// Picks which threshold the mouse on the trace edits. 0 and 1 are Level1 and Level2 of
		/// Window[0]; 2 and 3 are the same levels of Window[1]. Any negative value turns editing
		/// off. The "Level" option sets it.
		/// </summary>
		public int ActiveWindow=0;
		public int MouseX=0,MouseY=0;
		private Pixel[][] Pixels;
		/// <summary>
		/// Taken from the drawing box at construction. All buffer offsets use them, so resizing the
		/// box later does not resize PixelBuffer.
		/// </summary>
		public int Width,Height;
		public struct Scope_Setting 
		{
			/// <summary>
			/// Recording state read by SaveSignal: 0 means no file yet, 1 means open and writing, 2
			/// makes SaveSignal close the file, and 3 means closed.
			/// </summary>
			public int FileStatus;
			public int SaveMode;
			public int ScopeGrid;
			public int ScopeSampleRate;
			public int DataAqSampleRate;
			public System.IO.FileStream RecordingFileStream;
			public System.IO.BinaryWriter RecordingBinaryWriter;
			public int RecordingTime;
			public string RecordingFileName;
			/// <summary>
			/// 1 draws one sweep and stops at the right edge; 2 wraps the sweep around modulo
			/// Width; other values make DrawSignal draw nothing.
			/// </summary>
			public double ShowMode;
			public int SaveChannel;
			/// <summary>
			/// Number of new columns between screen repaints in DrawSignal; InitSetting sets it
			/// from the T/D value.
			/// </summary>
			public int ShowStep;
			public Color SignalColor;
			public int VerticalOffset;
			public double VerticalScale;
			public uint OutputRelay1;
			public uint OutputRelay2;
			public uint PolarityRelay1;
			public uint PolarityRelay2;
			public int Window;
			public double HorizentalScale;
			/// <summary>
			/// Time counts per column before HorizentalScale is applied. With ScopeSampleRate 10
			/// and ScopeGrid 25 it is 10*1000/25 = 400.
			/// </summary>
			public double HorizentalScale0;
			/// <summary>
			/// Pixel height of the previous sample, used as the start of the next line segment.
			/// </summary>
			public int LastSignal;
			public int LastXA;
			/// <summary>
			/// Counts new columns since the last Refresh; it is reset at time 0 and after each
			/// repaint.
			/// </summary>
			public int ShowPointer;
			public double Gain;
			public int Invert;
			public double HPFcutoff, LPFcutoff;
			public int ChannelNumber, ScopeDownSample;
			public int CurrentTime;
			public int NotchFilterEnable;
			public int PSTHDownSample;
			public int HeightScope,WidthScope;
		}
		public Scope_Setting Setting = new Scope_Setting();
		
		/// <summary>
		/// Off-screen image; nothing reaches the screen until Refresh or DrawScope copies it
		/// through Image().
		/// </summary>
		public byte[] PixelBuffer;
		public int bytes;
		
		/// <summary>
		/// One bar option. After parsing, Text is "Label:name1,name2,...", value holds the numbers
		/// in the same order as the names, and StateNumber is the selected index. XPosition and
		/// Length give the horizontal hit range in pixels. Scroll is changed only on options whose
		/// first name is "Scroll".
		/// </summary>
		public struct SettingBarParam 
		{
			public int Scroll;
			public int XPosition;
			public int Length;
			public string Text;
			public double[] value;
			public int StateNumber;
			public int Event;
			public int ParameterNumbers;
		}
		
		public int WindowsEvent=0;
		/// <summary>
		/// 1 for left, 2 for right, 0 for none. ShowSettingBar resets it to 0 after acting, so one
		/// press steps an option only once even though later mouse moves redraw the bar.
		/// </summary>
		public int MouseButton=0;
		/// <summary>
		/// Button held on the trace box; holding the right button makes each wheel step 50 instead
		/// of 10.
		/// </summary>
		public int PB1MouseButton=0;
		public int MouseDelta=0;
		
		public SettingBarParam [] SettingBarParameters = new SettingBarParam [1];
		private PictureBox PB1;
		private PictureBox PB2;
		
		/// <summary>
		/// Shared by every instance. The Stim flags are raised to 1 when a stimulus option changes.
		/// DrawScope repaints the grid unless RunningStatus is nonzero and ClearScope is exactly 0;
		/// its own reset of ClearScope to -1 still counts as nonzero.
		/// </summary>
		public static int Stim1OutputSettingReq=0,Stim2OutputSettingReq=0;
		public static double OutputRelay1=0,OutputRelay2=0;
		public static int Run=0,RunningStatus=0,ClearScope=-1;
		/// <summary>
		/// Column of the previous sample; DrawSignal does its per-column work only when the column
		/// changes.
		/// </summary>
		public int LastXA=0;
	
		public int StartFilter=0;
		/// <summary>
		/// Built by the HF, LF and Notch options; SendCommand and FilterCommand are set to 1
		/// whenever a filter is rebuilt.
		/// </summary>
		public Filter LPF,HPF,NF;
		public int SendCommand = 1;
		public int FilterCommand = 1;
		public int SendAudioCommand = 1;
		
		/// <summary>
		/// DefaultColor holds a highlight colour per bar option and shares its index with
		/// SettingBarParameters. LevelColor holds the colours of the four dashed level lines.
		/// </summary>
		public Color [] DefaultColor = new Color [50];
		public Color [] LevelColor = new Color [5];
		
		/// <summary>
		/// ParamNumber is the index of the next option LoadSettingBar fills; ParamNumbers1 is how
		/// many options are expected.
		/// </summary>
		public int ParamNumber=0;
		public int ParamNumbers1=0;
		
		public int ScopeType=0;
		
		/// <summary>
		/// Adds two black boxes to the form: the trace box, L wide and W high at (X,Y), and a
		/// 20-pixel bar starting one pixel below it at Y+W+1.
		/// </summary>
		public SBscope(Form frm1,int ParamNumbers,int Type,int L,int W,int X ,int Y)
		{
			ScopeType=Type;
			PictureBox PictureBox1 = new PictureBox();
			PictureBox1.BackColor = Color.Black;
			PictureBox1.Location = new Point(X, Y);
			PictureBox1.Size = new Size(L, W);
			PictureBox1.TabStop = false;
			frm1.Controls.Add(PictureBox1);
			PictureBox PictureBox2 = new PictureBox();
			PictureBox2.BackColor = Color.Black;
			PictureBox2.Location = new Point(X, Y+W+1);
			PictureBox2.Size = new Size(L, 20);
			PictureBox2.TabStop = false;
			frm1.Controls.Add(PictureBox2);
			Setting.ScopeGrid = 25;
			Setting.ScopeSampleRate = 10;
			Setting.DataAqSampleRate = 50000;			
			Setting.HorizentalScale0=Setting.ScopeSampleRate*1000.0/Setting.ScopeGrid;
			
			PB1 = PictureBox1;
			PB2 = PictureBox2;
			Width = PB1.Width;
			Height = PB1.Height;
			// Puts the zero line on a grid line near the middle: half the height is rounded up to
			// whole grid cells. Height 200 gives 4 cells, so 100; height 210 gives ceil(4.2) = 5
			// cells, so 125.
			Setting.VerticalOffset = Setting.ScopeGrid * (int)Math.Ceiling((double)Height/Setting.ScopeGrid/2);
			// The buffer has 4 bytes per pixel (B,G,R,A), and each row is Width*4 bytes long.
			bytes = Width * Height * 4;
			PixelBuffer = new byte[bytes];
			// Mouse entry gives focus so wheel events reach the box.
			PB1.MouseEnter += new EventHandler(this.MouseEnter);
			PB1.MouseLeave += new EventHandler(this.PB1MouseLeave);
			PB1.MouseDown += new MouseEventHandler(this.PB1MouseDown);
			PB1.MouseWheel += new MouseEventHandler(this.PB1MouseWheel);
			PB1.MouseUp += new MouseEventHandler(this.PB1MouseUp);
			
			PB2.MouseEnter += new EventHandler(this.MouseEnter2);
			PB2.MouseMove += new MouseEventHandler(this.PB2MouseMove);
			PB2.MouseDown += new MouseEventHandler(this.PB2MouseDown);
			PB2.MouseUp += new MouseEventHandler(this.PB2MouseUp);
			PB2.MouseWheel += new MouseEventHandler(this.PB2MouseWheel);
			PB2.MouseLeave += new EventHandler(this.PB2MouseLeave);
			
			ParamNumbers1 = ParamNumbers;
			// ShowSettingBar splits every entry's Text, so all ParamNumbers entries are to be
			// loaded before the bar gets mouse events.
			Array.Resize(ref SettingBarParameters, ParamNumbers1);
			
			Array.Resize(ref Analysis.Line,16);
			Setting.FileStatus = 0;
			Setting.SaveMode = 0;
			Array.Resize(ref Pixels, 4);
			for (int i=0;i<4;i++) Array.Resize(ref Pixels[i],1000);
			Array.Resize(ref Analysis.Backup, 1000000);
			Analysis.BackupPointer=0;
			Array.Resize(ref Analysis.Max, 5);
			Array.Resize(ref Analysis.Min, 5);
			Array.Resize(ref Analysis.MaxTime, 5);
			Array.Resize(ref Analysis.MinTime, 5);
			Array.Resize(ref Analysis.Slope, 5);


			Setting.PSTHDownSample=50;
			Setting.ScopeSampleRate=10;
			Setting.ScopeDownSample=5;
			// Recomputed with the same ScopeSampleRate and ScopeGrid, so it is still 400.
			Setting.HorizentalScale0=Setting.ScopeSampleRate*1000.0/Setting.ScopeGrid;
		}
		/// <summary>
		/// Uses an existing box as a settings bar only. PB1 stays null, so DrawScope and
		/// DrawDigitalScope skip their drawing, and no trace-box handlers or analysis arrays are
		/// set up. Width and Height are those of the bar box.
		/// </summary>
		public SBscope(PictureBox PictureBox2,int ParamNumbers)
		{
			
			Setting.DataAqSampleRate = 50000;			
			Setting.HorizentalScale0=Setting.ScopeSampleRate*1000.0/Setting.ScopeGrid;
			
			PB2 = PictureBox2;
			Width = PB2.Width;
			Height = PB2.Height;
			Setting.VerticalOffset = Setting.ScopeGrid * (int)Math.Ceiling((double)Height/Setting.ScopeGrid/2);
			bytes = Width * Height * 4;
			PixelBuffer = new byte[bytes];
			ParamNumbers1 = ParamNumbers;
			
			PB2.MouseMove += new MouseEventHandler(this.PB2MouseMove);
			PB2.MouseDown += new MouseEventHandler(this.PB2MouseDown);
			PB2.MouseUp += new MouseEventHandler(this.PB2MouseUp);
			
			Array.Resize(ref SettingBarParameters, ParamNumbers1);
			Setting.FileStatus = 0;
			Setting.SaveMode = 0;
		}
		/// <summary>
		/// Disposes both boxes only when SN is below 4; any other value leaves them in place.
		/// </summary>
		public void Remove(int SN)
		{
			if (SN < 4) 
			{
				PB1.Dispose();
				PB2.Dispose();
			}
		}
		
		private void MouseEnter(object sender, EventArgs e)
		{
			PB1.Focus();
		}
		private void MouseEnter2(object sender, EventArgs e)
		{
			PB2.Focus();
		}
		/// <summary>
		/// A left click sets the active level to the signal value under the pointer by inverting
		/// DrawSignal's scaling, always with the channel 0 scale. For example, with VerticalOffset
		/// 100, a click at y=50, VerticalScale*VerticalScale0[0] of 1000 and Gain 1, A = 50*1000/25
		/// = 2000.
		/// </summary>
		private void PB1MouseDown(object sender, MouseEventArgs e)
		{
			int A;
			
			if(e.Button == MouseButtons.Left) PB1MouseButton = 1;
			if(e.Button == MouseButtons.Right) PB1MouseButton = 2;
			
			if(e.Button == MouseButtons.Left)
			{
				if(ActiveWindow>-1)
				{
					A=(int)((Setting.VerticalOffset-e.Y)*(Setting.VerticalScale*DataAcquisition.VerticalScale0[0])/(Setting.Gain*Setting.ScopeGrid));
					if(ActiveWindow == 0) DataAcquisition.Window[0].Level1=A;
					if(ActiveWindow == 1) DataAcquisition.Window[0].Level2=A;
					if(ActiveWindow == 2) DataAcquisition.Window[1].Level1=A;
					if(ActiveWindow == 3) DataAcquisition.Window[1].Level2=A;
					DrawScope();
				}
			}
		}
		/// <summary>
		/// Each wheel notch moves the active level by 10, or by 50 while the right button is held,
		/// up or down by the sign of Delta. ActiveWindow 0 or 1 selects Window[0] and 2 or 3
		/// selects Window[1]; even values edit Level1 and odd values edit Level2.
		/// </summary>
		private void PB1MouseWheel(object sender, MouseEventArgs e)
		{	
			int Scroll;
			int A,i;		
			
			if(ActiveWindow>-1)
			{
				Scroll = 10;
				if(PB1MouseButton ==2) Scroll = 50;

				A=(int)((Setting.VerticalOffset-Math.Abs(e.Delta))*(Setting.VerticalScale*DataAcquisition.VerticalScale0[0])/(Setting.Gain*Setting.ScopeGrid));

				i=0;
				if(ActiveWindow==0 || ActiveWindow == 1) i=0;
				if(ActiveWindow==2 || ActiveWindow == 3) i=1;
				if(ActiveWindow==0 || ActiveWindow == 2) 
				{
					if(e.Delta>0)DataAcquisition.Window[i].Level1=DataAcquisition.Window[i].Level1+Scroll;
					if(e.Delta<0)DataAcquisition.Window[i].Level1=DataAcquisition.Window[i].Level1-Scroll;
				}
				if(ActiveWindow==1 || ActiveWindow == 3) 
				{
					if(e.Delta>0)DataAcquisition.Window[i].Level2=DataAcquisition.Window[i].Level2+Scroll;
					if(e.Delta<0)DataAcquisition.Window[i].Level2=DataAcquisition.Window[i].Level2-Scroll;
				}

				DrawScope();
			}
		}
		private void PB2MouseWheel(object sender, MouseEventArgs e)
		{	
			if(ActiveWindow>-1)
			{
			}
		}
		
		/// <summary>
		/// Plots one sample at Setting.CurrentTime. It maps the time to a column a1 and the next
		/// time to a2, then draws a segment from the previous height to the new one. On every new
		/// column it moves the sweep along: it blanks the column two ahead, redraws the grid and
		/// repaints every ShowStep columns.
		/// </summary>
		public void DrawSignal(int SignalIn,int ChannelNumber)
		{
			int Signal=0;

			// Example: HorizentalScale 0.1 times 400 gives 40 counts per column, so CurrentTime 85
			// gives a1 = 2 and a2 = 86/40 = 2.
			int a1=(int)(Setting.CurrentTime/(Setting.HorizentalScale*Setting.HorizentalScale0));
			int a2=(int)((Setting.CurrentTime+1)/(Setting.HorizentalScale*Setting.HorizentalScale0));			
			
			if(Setting.CurrentTime==0) Setting.ShowPointer=0;
			
			// Mode 1 stops drawing once the sweep passes the right edge; mode 2 wraps, so with
			// Width 800 a1 830 becomes 30.
			if(Setting.ShowMode==2 || (Setting.ShowMode==1 && a1<Width))
			{
				if(Setting.ShowMode==2)
				{
					a1 = a1 % Width;
					a2 = a2 % Width;
				}

				// At the wrap, a1 can be Width-1 while a2 is 0. The a2>=a1 test then skips the
				// segment instead of drawing a line back across the screen.
				if(a1<Width && a2>=a1)
				{
					// Converts signal units to pixels, so one grid cell equals
					// VerticalScale*VerticalScale0[channel]/Gain units. The result is subtracted
					// from VerticalOffset because rows grow downward; DrawLine clamps heights that
					// fall off screen to the edge rows.
					Signal=(int)(SignalIn*(Setting.Gain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[ChannelNumber])));	
					DrawLine(new Pen(Setting.SignalColor), a1, Setting.VerticalOffset-Setting.LastSignal,a2,Setting.VerticalOffset-Signal);	
					Setting.LastSignal=Signal;
				}
					if(LastXA!=a1) 
				{
					
					Setting.ShowPointer=Setting.ShowPointer+1;
					
					
					// Repaints every ShowStep new columns rather than every sample.
					if(Setting.ShowPointer>=Setting.ShowStep)
					{
						Refresh();
						
						Setting.ShowPointer=0;
					}
						
					// Blanking two columns ahead erases the previous sweep and leaves a visible
					// gap in front of the new trace.
					DrawLine(new Pen(Color.Black), a1+2, 0, a1+2, Height);
					for(int i=0; i<Height/Setting.ScopeGrid;i++)
					{
						SetPixel(Color.FromArgb(60,60,60),a1,i*Setting.ScopeGrid);
					}
					// When a1 % 25 is 23, the blanked column a1+2 is a multiple of 25, so it is
					// redrawn as a grid line. For example, a1 = 23 redraws column 25.
					if (a1%Setting.ScopeGrid==(Setting.ScopeGrid-2)) DrawLine(new Pen(Color.FromArgb(60,60,60)), a1+2, 0, a1+2, Height);
					
					// The look-ahead blank never reaches columns 0 to 2, because DrawLine clamps
					// any x past the edge to the last column. These columns are therefore cleared
					// when the sweep restarts at 0.
					if (a1==0)
					{
						DrawLine(new Pen(Color.Black), 0, 0, 0, Height);
						DrawLine(new Pen(Color.Black), 1, 0, 1, Height);
						DrawLine(new Pen(Color.Black), 2, 0, 2, Height);
					}
				}
				LastXA=a1;
				
				// Draws the four levels as moving dashes. Columns with a1 % 8 equal to 0, 2, 4 or
				// 6 each get a 3-pixel dash of one level, so each dash repeats every 8 columns.
				if(DataAcquisition.TraceOrCometOrCardio!=0)
				{
					int A1=Setting.VerticalOffset-(int)(DataAcquisition.Window[0].Level1*(Setting.Gain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[ChannelNumber])));
					int A2=Setting.VerticalOffset-(int)(DataAcquisition.Window[0].Level2*(Setting.Gain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[ChannelNumber])));
					int A3=Setting.VerticalOffset-(int)(DataAcquisition.Window[1].Level1*(Setting.Gain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[ChannelNumber])));
					int A4=Setting.VerticalOffset-(int)(DataAcquisition.Window[1].Level2*(Setting.Gain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[ChannelNumber])));

					if(a1%8==0) DrawLine(new Pen(LevelColor[0]), a1, A1, a1+2,A1);	
					if(a1%8==2) DrawLine(new Pen(LevelColor[1]), a1, A2, a1+2,A2);			
					if(a1%8==4) DrawLine(new Pen(LevelColor[2]), a1, A3, a1+2,A3);
					if(a1%8==6) DrawLine(new Pen(LevelColor[3]), a1, A4, a1+2,A4);
				}
			}
		}
		/// <summary>
		/// Plots one segment at time x using DigitalGain and the caller's colour, with no wrap and
		/// no sweep work. It shares LastSignal and LastXA with DrawSignal, so calls to the two
		/// methods join up with each other.
		/// </summary>
		public void DrawDigitalSignal(int SignalIn,int x,int ChannelNumber,Color color)
		{
			int Signal=0;
			
			int a1=(int)(x/(Setting.HorizentalScale*Setting.HorizentalScale0));
			int a2=(int)((x+1)/(Setting.HorizentalScale*Setting.HorizentalScale0));			

				Signal=(int)(SignalIn*(DataAcquisition.DigitalGain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[ChannelNumber])));			
				DrawLine(new Pen(color), a1, Setting.VerticalOffset-Setting.LastSignal,a2,Setting.VerticalOffset-Signal);	
				
				Setting.LastSignal=Signal;
				LastXA=a1;
		}

		public void LoadSettingBar(string Text)
		{
			SettingBarParameters[ParamNumber].Text=Text;
			
			string [] Phrase;
			Phrase = SettingBarParameters[ParamNumber].Text.Split(':');
			string Str1=Phrase[1];
			string [] Phrase1 = Str1.Split(',');
			
			// L1 counts labels and values together, so there are L1/2 states.
			int L1=Phrase1.Length;
			SettingBarParameters[ParamNumber].Text=Phrase[0]+":";
			
			Array.Resize(ref SettingBarParameters[ParamNumber].value,L1/2);
		
			for(int i=0;i<L1;i++)
			{
				if(i%2==0)
				{
					if(i!=0) SettingBarParameters[ParamNumber].Text = SettingBarParameters[ParamNumber].Text + ",";
					SettingBarParameters[ParamNumber].Text = SettingBarParameters[ParamNumber].Text + Phrase1[i];
				}
				else SettingBarParameters[ParamNumber].value[i/2] = Convert.ToDouble (Phrase1[i]);
			}
			
			// 因應中文要分符號設定長度		
			string [] Phrase11 = SettingBarParameters[ParamNumber].Text.Split(',');
			
			int L11=Phrase11.Length;	
			int LL=0;
			for(int i=0;i<L11;i++)
			{
				if (Phrase11[i].Length>LL) LL=Phrase11[i].Length;
			}			
			
			// Rough pixel width: the longest comma piece plus the label length, times 4. For
			// "Gain:x1,x2" the pieces are "Gain:x1" (7) and "x2" (2), so (7+4)*4 = 44.
			SettingBarParameters[ParamNumber].Length=(LL + Phrase[0].Length)*4;
			
			//設定位置
			if(ParamNumber>0) SettingBarParameters[ParamNumber].XPosition=SettingBarParameters[ParamNumber-1].XPosition+SettingBarParameters[ParamNumber-1].Length+10;
				else SettingBarParameters[ParamNumber].XPosition=5;
			SettingBarParameters[ParamNumber].ParameterNumbers= L1/2;
			// Keeps the selected state inside the new option count; a fresh entry starts at 0.
			if(SettingBarParameters[ParamNumber].StateNumber >= SettingBarParameters[ParamNumber].ParameterNumbers) 
				SettingBarParameters[ParamNumber].StateNumber=0;
			// Applies the starting selection at once, so Setting holds a value before any click.
			InitSetting(Phrase[0],ParamNumber);
			
			//當設定列所有參數都設定後呼叫同步
			ParamNumber=ParamNumber+1;			
			// Loading the last expected entry draws the bar and the scope for the first time.
			if(ParamNumber==ParamNumbers1)
			{
				ShowSettingBar();
				DrawScope();
			}
		}
		
		/// <summary>
		/// Same parsing as the overload above, but it also stores the entry's highlight colour and
		/// packs entries with no 10-pixel gap.
		/// </summary>
		public void LoadSettingBar(string Text,Color Color1)
		{
			DefaultColor[ParamNumber] = Color1;
			SettingBarParameters[ParamNumber].Text=Text;
			
			string [] Phrase;
			Phrase = SettingBarParameters[ParamNumber].Text.Split(':');
			string Str1=Phrase[1];
			string [] Phrase1 = Str1.Split(',');
			
			int L1=Phrase1.Length;
			SettingBarParameters[ParamNumber].Text=Phrase[0]+":";
			
			Array.Resize(ref SettingBarParameters[ParamNumber].value,L1/2);
		
			for(int i=0;i<L1;i++)
			{
				if(i%2==0)
				{
					if(i!=0) SettingBarParameters[ParamNumber].Text = SettingBarParameters[ParamNumber].Text + ",";
					SettingBarParameters[ParamNumber].Text = SettingBarParameters[ParamNumber].Text + Phrase1[i];
				}
				else SettingBarParameters[ParamNumber].value[i/2] = Convert.ToDouble (Phrase1[i]);
			}
			
			// 因應中文要分符號設定長度
			string [] Phrase11 = SettingBarParameters[ParamNumber].Text.Split(',');
			
			int L11=Phrase11.Length;	
			int LL=0;
			for(int i=0;i<L11;i++)
			{
				if (Phrase11[i].Length>LL) LL=Phrase11[i].Length;
			}	
			
			SettingBarParameters[ParamNumber].Length=(LL + Phrase[0].Length)*4;
			
			//設定位置
			if(ParamNumber>0) SettingBarParameters[ParamNumber].XPosition=SettingBarParameters[ParamNumber-1].XPosition+SettingBarParameters[ParamNumber-1].Length;
				else SettingBarParameters[ParamNumber].XPosition=5;
			SettingBarParameters[ParamNumber].ParameterNumbers= L1/2;
			if(SettingBarParameters[ParamNumber].StateNumber >= SettingBarParameters[ParamNumber].ParameterNumbers) SettingBarParameters[ParamNumber].StateNumber=0;
			InitSetting(Phrase[0],ParamNumber);
			
			//當設定列所有參數都設定後呼叫同步
			ParamNumber=ParamNumber+1;
			if(ParamNumber==ParamNumbers1)
			{
				ShowSettingBar();
				DrawScope();
			}
		}
		
		/// <summary>
		/// Same parsing as LoadSettingBar, except that ParameterNumbers is the full piece count L1
		/// rather than L1/2. Only the StateNumber range check reads that count.
		/// </summary>
		public void NCLoadSettingBar(string Text)
		{
			SettingBarParameters[ParamNumber].Text=Text;
			
			string [] Phrase;
			Phrase = SettingBarParameters[ParamNumber].Text.Split(':');
			string Str1=Phrase[1];
			string [] Phrase1 = Str1.Split(',');
			
			int L1=Phrase1.Length;
			SettingBarParameters[ParamNumber].Text=Phrase[0]+":";
			
			Array.Resize(ref SettingBarParameters[ParamNumber].value,L1/2);
		
			for(int i=0;i<L1;i++)
			{
				if(i%2==0)
				{
					if(i!=0) SettingBarParameters[ParamNumber].Text = SettingBarParameters[ParamNumber].Text + ",";
					SettingBarParameters[ParamNumber].Text = SettingBarParameters[ParamNumber].Text + Phrase1[i];
				}
				else SettingBarParameters[ParamNumber].value[i/2] = Convert.ToDouble (Phrase1[i]);
			}
			
			// 因應中文要分符號設定長度		
			string [] Phrase11 = SettingBarParameters[ParamNumber].Text.Split(',');
			
			int L11=Phrase11.Length;	
			int LL=0;
			for(int i=0;i<L11;i++)
			{
				if (Phrase11[i].Length>LL) LL=Phrase11[i].Length;
			}			
			
			SettingBarParameters[ParamNumber].Length=(LL + Phrase[0].Length)*4;
			
			//設定位置
			if(ParamNumber>0) SettingBarParameters[ParamNumber].XPosition=SettingBarParameters[ParamNumber-1].XPosition+SettingBarParameters[ParamNumber-1].Length+10;
				else SettingBarParameters[ParamNumber].XPosition=5;
			SettingBarParameters[ParamNumber].ParameterNumbers= L1;
			if(SettingBarParameters[ParamNumber].StateNumber >= SettingBarParameters[ParamNumber].ParameterNumbers) SettingBarParameters[ParamNumber].StateNumber=0;
			InitSetting(Phrase[0],ParamNumber);
			
			//當設定列所有參數都設定後呼叫同步
			ParamNumber=ParamNumber+1;
			if(ParamNumber==ParamNumbers1)
			{
				ShowSettingBar();
				DrawScope();
			}
		}
		
		/// <summary>
		/// Records the button and position, then redraws the bar; the redraw applies the click to
		/// the entry under the pointer.
		/// </summary>
		public void PB2MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left) MouseButton=1;
			if(e.Button == MouseButtons.Right) MouseButton=2;
			MouseX=e.X;
			MouseY=e.Y;
			MouseDelta=e.Delta;
			ShowSettingBar();
		}
		public void PB1MouseUp(object sender, MouseEventArgs e)
		{
			PB1MouseButton=0;
		}		
		public void PB2MouseUp(object sender, MouseEventArgs e)
		{
			MouseButton=0;
		}
		/// <summary>
		/// Redraws on every move so the hovered entry is highlighted.
		/// </summary>
		public void PB2MouseMove(object sender, MouseEventArgs e)
		{
			WindowsEvent=10;
			MouseX=e.X;
			MouseY=e.Y;
			ShowSettingBar();
		}
		public void PB1MouseLeave(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Moving the pointer to 0 matches no entry, since every XPosition is at least 5, so the
		/// redraw shows all entries in white.
		/// </summary>
		public void PB2MouseLeave(object sender, EventArgs e)
		{
			WindowsEvent=30;
			MouseX=0;
			MouseY=0;
			ShowSettingBar();
		}
		/// <summary>
		/// Same as PB2MouseDown, except that it leaves MouseDelta unchanged.
		/// </summary>
		public void MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left) MouseButton=1;
			if(e.Button == MouseButtons.Right) MouseButton=2;
			MouseX=e.X;
			MouseY=e.Y;
			ShowSettingBar();
		}
		public void MouseMove(object sender, MouseEventArgs e)
		{
			WindowsEvent=10;
			MouseX=e.X;
			MouseY=e.Y;
		}
		//改變參數設定
		public void InitSetting(string Str,int ParamNumber)
		{
			int ParamIndex=ParamNumber;
			if(Str== "V/D") Setting.VerticalScale=SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
			else if(Str=="T/D")
			{
				Setting.HorizentalScale=SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
				
				// T/D values between the listed steps, such as 0.15 or 0.03, leave ShowStep as it
				// was.
				if(Setting.HorizentalScale>=0.2) Setting.ShowStep=10;
				else if(Setting.HorizentalScale==0.1) Setting.ShowStep=20;
				else if(Setting.HorizentalScale==0.05) Setting.ShowStep=50;
				else if(Setting.HorizentalScale<=0.02) Setting.ShowStep=1000;
				Setting.ShowPointer=0;
				if(RunningStatus==0)DrawScope();
			}
			else if(Str=="Gain") 
			{				
				Setting.Gain=SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
				DataAcquisition.DigitalGain=Setting.Gain;
			}
			else if(Str=="HF") {
				// Cutoff as a fraction of the acquisition rate: 1000 / 50000 = 0.02.
				Setting.LPFcutoff=SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber]/Setting.DataAqSampleRate;
				LPF = new Filter(Setting.LPFcutoff,2,"Lowpass",0);
				SendCommand=1;
				FilterCommand=1;
			}
			else if(Str=="LF") {
				Setting.HPFcutoff=SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber]/Setting.DataAqSampleRate;
				HPF= new Filter(Setting.HPFcutoff,2,"Highpass",0);
				SendCommand=1;
				FilterCommand=1;
			}
			else if(Str=="Invert") {
				Setting.Invert=(int)SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
			}
			else if(Str=="Notch") {
				Setting.NotchFilterEnable=(int)SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
				NF = new Filter(0);
			}
			else if(Str == "Mode") 
			{
				// Also copies the mode into ClearScope, so DrawScope clears while running for any
				// mode other than 0.
				Setting.ShowMode = SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
				ClearScope = (int)(Setting.ShowMode);
			}
			else if(Str == "Channel") Setting.ChannelNumber = (int)SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
			else if(Str == "Line") Analysis.ActiveLine = (int)SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
			else if(Str == "Audio") Audio.AudioMode = (int)SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
			else if(Str == "Volume") {
				Audio.Audivolume = (int)SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
			}
			else if(Str=="Stim1") 
			{
				// Stimulus values are cast to uint, and a request flag is raised for them.
				DataAcquisition.StimParam[0].OutputRelay=(uint)SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
				Stim1OutputSettingReq=1;
			}
			else if(Str=="Stim2") 
			{
				DataAcquisition.StimParam[1].OutputRelay=(uint)SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
				Stim2OutputSettingReq=1;
			}	
			else if(Str=="Stim1 Polarity") 
			{
				DataAcquisition.StimParam[0].PolarityRelay=(uint)SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber]; 
				Stim1OutputSettingReq=1;
			}
			else if(Str=="Stim2 Polarity") 
			{
				DataAcquisition.StimParam[1].PolarityRelay=(uint)SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber]; 
				Stim2OutputSettingReq=1;
			}	
			else if(Str=="Level") 
			{
				// Negative values turn off level editing from the mouse.
				Setting.Window=(int)SettingBarParameters[ParamIndex].value[SettingBarParameters[ParamIndex].StateNumber];
				ActiveWindow = Setting.Window;
			}			
		}
		
		// 同步設定列，設定列每一項數值，如果有游標lighting，發連送lighting。
		// 如果沒有游標lighting，重新畫字。
		public void ShowSettingBar()
		{
			int L1,Event=0;
			
			Bitmap image = new Bitmap(Width, Height);
			Graphics image1 = Graphics.FromImage(image);
			
			for(int i=0;i<SettingBarParameters.Length;i++)
			{
				string [] Phrase;
				Phrase = SettingBarParameters[i].Text.Split(':');
				string [] Phrase1 = Phrase[1].Split(',');
				L1=Phrase1.Length;
				
				Color color=Color.White;
				SettingBarParameters[i].Event=0;
				
				// Strict comparisons: a pointer exactly on an entry's edge hits no entry.
				if( MouseX>SettingBarParameters[i].XPosition && MouseX<(SettingBarParameters[i].XPosition+SettingBarParameters[i].Length))
				{
					SettingBarParameters[i].Event=1;
					color=DefaultColor[i];
					string Str1=Phrase1[SettingBarParameters[i].StateNumber];
					
					SettingBarParameters[i].Event=1;
					// Stimulus labels are shown in yellow. Other entries use their DefaultColor,
					// or red when none was set (an empty Color).
					if(Phrase[0]=="Stim1" || Phrase[0]=="Stim2" || Phrase[0]=="Stim1 Polarity" || Phrase[0]=="Stim2 Polarity" || Phrase[0]=="Stim1 Current(µA)" || Phrase[0]=="Stim2 Current(µA)" ) color = Color.Yellow ; else if(DefaultColor[i].IsEmpty) color = Color.FromArgb(255,0,0);
					if(Phrase1[0]!="Scroll")
					{
						if(MouseButton==1)
						{
							SettingBarParameters[i].StateNumber=SettingBarParameters[i].StateNumber+1;
							// L1 here counts names only, since Text now holds no values; with 3
							// names, state 2 steps to 3 and wraps to 0.
							if(SettingBarParameters[i].StateNumber>=L1) SettingBarParameters[i].StateNumber=0;
							Event=1;
							MouseButton=0;
							Thread.Sleep(200);
						}
						if(MouseButton==2)
						{
							SettingBarParameters[i].StateNumber=SettingBarParameters[i].StateNumber-1;
							if(SettingBarParameters[i].StateNumber<0) SettingBarParameters[i].StateNumber=L1-1;
							Event=1;
							MouseButton=0;
							Thread.Sleep(200);
						}
					}
					
					// Right button moves Scroll by 1000 per step, anything else by 50, in the
					// direction of MouseDelta's sign. MouseDelta is then cleared so the step
					// applies once.
					if(Phrase1[0]=="Scroll")
					{
						if(MouseButton==2)
						{							
							if(MouseDelta>0) SettingBarParameters[i].Scroll=SettingBarParameters[i].Scroll+1000;
							if(MouseDelta<0) SettingBarParameters[i].Scroll=SettingBarParameters[i].Scroll-1000;
						}else
						{
							if(MouseDelta>0) SettingBarParameters[i].Scroll=SettingBarParameters[i].Scroll+50;
							if(MouseDelta<0) SettingBarParameters[i].Scroll=SettingBarParameters[i].Scroll-50;
						}
						MouseDelta=0;
					}						
					
					// InitSetting runs only when a click changed the state.
					if(Event==1)
					{							
						InitSetting(Phrase[0],i);
						Event=0;
					}
				}
				image1.DrawString(Phrase[0]+":"+Phrase1[SettingBarParameters[i].StateNumber], new Font("Microsoft Sans Serif", 10), new SolidBrush(color), SettingBarParameters[i].XPosition, 1);
			}
			//把圖片從設定畫面PB2顯示出來
			PB2.Image=image;
			PB2.Refresh();
			return;
		}
		//在視窗秀字反白行列
		public void WriteString(string str1,string str2,Color color1,Color color2,int x1, int y1, int x2, int y2) 
		{
			Bitmap image = new Bitmap(Width, Height);
			Graphics image1 = Graphics.FromImage(image);
			int i;
      // One line past each edge: with Width 800 and grid 25, there are 33 vertical lines from 0 to
      // 800.
      int ScopeGridWidth=1 + Width/Setting.ScopeGrid;
      int ScopeGridHeight=1 + Height/Setting.ScopeGrid;

      for (i=0;i<ScopeGridWidth;i++) image1.DrawLine(new Pen(Color.FromArgb(60,60,60)),i*Setting.ScopeGrid,0,i*Setting.ScopeGrid,ScopeGridHeight*Setting.ScopeGrid);
      for (i=0;i<ScopeGridHeight;i++) image1.DrawLine(new Pen(Color.FromArgb(60,60,60)),0,i*Setting.ScopeGrid,ScopeGridWidth*Setting.ScopeGrid,i*Setting.ScopeGrid);
			
			image1.DrawString(str1, new Font("Microsoft Sans Serif", 25), new SolidBrush(color1),x1,y1);
			image1.DrawString(str2, new Font("Microsoft Sans Serif", 25), new SolidBrush(color2),x2,y2);
			PB1.Image = image;
			PB1.Refresh();
		}
		
		
		/// <summary>
		/// Renders the text on a 200×20 black scratch bitmap, then copies every non-black pixel
		/// into PixelBuffer at (x,y). Black text is lost, because black marks the background. Only
		/// 12 rows and at most min(length*10, 200) columns are copied. Only x is checked, so y+12
		/// and x+i are to stay inside the buffer.
		/// </summary>
		public void DrawString(string str, Color color, int x, int y)
		{
			int i,j;
			Color SilverPixel;
			
			Bitmap image = new Bitmap(200, 20);
			Graphics image1 = Graphics.FromImage(image);
			image1.Clear(Color.Black);
			image1.DrawString(str, new Font("Microsoft Sans Serif", 8), new SolidBrush(color),0,0);
			
			int L1=str.Length*10;
			if(x<PB1.Width)
			{
				for(i=0; i<L1 && i<image.Width;i++)
				{
					for(j=0; j<12;j++)
					{
						SilverPixel = image.GetPixel(i,j);
						if(SilverPixel != Color.FromArgb(0,0,0))
							SetPixel(SilverPixel,x+i, y+j);
					}
				}
			}
		}
	
		/// <summary>
		/// Clears the buffer, draws the grid and draws two full-width lines for one window's levels
		/// using DigitalGain. It does not update the screen; a later Refresh does.
		/// </summary>
		public void DrawDigitalScope(Color color1,  Color color2,int WindowChannel) 
		{
			int i;
			int A1;
			
			if(PB1 != null) 
			{
				int ScopeGridWidth=1 + Width/Setting.ScopeGrid;
				int ScopeGridHeight=1 + Height/Setting.ScopeGrid;
				
				Clear(Color.Black	);
				for (i=0;i<ScopeGridWidth;i++) DrawLine(new Pen(Color.FromArgb(60,60,60)),i*Setting.ScopeGrid,0,i*Setting.ScopeGrid,ScopeGridHeight*Setting.ScopeGrid);
				for (i=0;i<ScopeGridHeight;i++) DrawLine(new Pen(Color.FromArgb(60,60,60)),0,i*Setting.ScopeGrid,ScopeGridWidth*Setting.ScopeGrid,i*Setting.ScopeGrid);
				A1=Setting.VerticalOffset-(int)(DataAcquisition.Window[WindowChannel].Level1*(DataAcquisition.DigitalGain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[0])));			
				DrawLine(new Pen(color1), 0, A1, Width, A1);
				A1=Setting.VerticalOffset-(int)(DataAcquisition.Window[WindowChannel].Level2*(DataAcquisition.DigitalGain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[0])));			
				DrawLine(new Pen(color2), 0, A1, Width, A1);
			}
		}
		
		//秀心電圖掃描線
		
		public 	void DrawScope() 
		{
			int i;
			int A1,A2,A3,A4;
			int Switch=0;
			
			if(PB1 != null) 
			{
				if(RunningStatus==0 || ClearScope!=0) 
				{
					ClearScope=-1;
					int ScopeGridWidth=1 + Width/Setting.ScopeGrid;
					int ScopeGridHeight=1 + Height/Setting.ScopeGrid;
					
					Clear(Color.Black	);
					for (i=0;i<ScopeGridWidth;i++) DrawLine(new Pen(Color.FromArgb(60,60,60)),i*Setting.ScopeGrid,0,i*Setting.ScopeGrid,ScopeGridHeight*Setting.ScopeGrid);
					for (i=0;i<ScopeGridHeight;i++) DrawLine(new Pen(Color.FromArgb(60,60,60)),0,i*Setting.ScopeGrid,ScopeGridWidth*Setting.ScopeGrid,i*Setting.ScopeGrid);
					
					Switch=0;
					A1=Setting.VerticalOffset-(int)(DataAcquisition.Window[0].Level1*(Setting.Gain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[Switch])));			
					A2=Setting.VerticalOffset-(int)(DataAcquisition.Window[0].Level2*(Setting.Gain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[Switch])));			
					A3=Setting.VerticalOffset-(int)(DataAcquisition.Window[1].Level1*(Setting.Gain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[Switch])));			
					A4=Setting.VerticalOffset-(int)(DataAcquisition.Window[1].Level2*(Setting.Gain*Setting.ScopeGrid/(Setting.VerticalScale*DataAcquisition.VerticalScale0[Switch])));
						
					if(ScopeType == 0) 
					{
						// Four 3-pixel dashes, offset by 3 pixels inside each 12-pixel step. 85
						// steps cover 1020 columns, and DrawLine clamps anything past Width to the
						// last column.
						for(i=0; i<85;i++) 
						{
							DrawLine(new Pen(LevelColor[0]), i*12, A1, i*12+2,A1);
							DrawLine(new Pen(LevelColor[1]), i*12+3, A2, i*12+5,A2);
							DrawLine(new Pen(LevelColor[2]), i*12+6, A3, i*12+8,A3);
							DrawLine(new Pen(LevelColor[3]), i*12+9, A4, i*12+11,A4);
						}
					}

					PB1.Image = Image();
				PB1.Refresh();
				}
			}
		}
		
		public void Refresh()
		{
			// The bitmap shown before is released once the new one is on screen.
			System.Drawing.Image Shown=PB1.Image;
			PB1.Image = Image();
			PB1.Refresh();
			if(Shown!=null) Shown.Dispose();
		}
		
		/// <summary>
		/// Copies the pixel buffer into a new 32bpp bitmap. Rows in this format carry no padding,
		/// so the buffer's Width*4 row length matches the bitmap stride.
		/// </summary>
		public Bitmap Image() 
		{
			Bitmap Bmp1 = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
			System.Drawing.Imaging.BitmapData bmpData1 = Bmp1.LockBits(new Rectangle(0,0,Width, Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
			
			// Copies all Width*Height*4 bytes in one block; Format32bppRgb ignores the alpha byte.
			Marshal.Copy(PixelBuffer, 0, bmpData1.Scan0, bytes);
			Bmp1.UnlockBits(bmpData1);

			return Bmp1; 
		}
		
		public void SetPixel(Color color, int x, int y) 
		{
			int s;
			// Byte offset of pixel (x,y) in B,G,R,A order. x must be below Width and y below
			// Height.
			s=x*4+y*Width*4;
			PixelBuffer[s] = color.B;
			PixelBuffer[s+1] = color.G;
			PixelBuffer[s+2] = color.R;
			PixelBuffer[s+3] =255;
		}
		
		public Pixel GetPixel(int x, int y) 
		{
			Pixel p1;
			int s=x*4+y*Width*4;
			
			p1.Blue=PixelBuffer[s];
			p1.Green=PixelBuffer[s+1];
			p1.Red=PixelBuffer[s+2];
			
			return p1;
		}
		
		private Pixel [] GetLine(int x) 
		{
			int i=0;
			Pixel [] pixels = new Pixel[1000];
			for (i=0;i<PB1.Height;i++) 
			{
				pixels[i] = GetPixel(x,i);
			}
			return pixels;
		}
		
		private void SetLine(int x, Pixel [] pixels) 
		{
			int i=0;
			for (i=0;i<PB1.Height;i++) 
			{
				SetPixel(Color.FromArgb(pixels[i].Red,pixels[i].Green,pixels[i].Blue),x,i);
			}
		}
		
		/// <summary>
		/// Clamps both ends into the box, then plots with pen.Color only; pen width is ignored.
		/// Vertical and horizontal lines are filled directly. Other lines step along x when the
		/// slope is at most 1 and along y otherwise, rounding the other coordinate.
		/// </summary>
		public void DrawLine(Pen pen,int x1,int y1, int x2, int y2) 
		{
			int x, y, dx, dy, ymin, ymax;
			double m;  
			
			if (y1>=Height) y1=Height-1;
			if (y2>=Height) y2=Height-1;
			if (x1>=Width) x1=Width-1;
			if (x2>=Width) x2=Width-1;
			
			if (y1<0) y1=0;
			if (y2<0) y2=0;
			if (x1<0) x1=0;
			if (x2<0) x2=0;
			
			dx = x2-x1; 
			dy = y2-y1; 

			ymin = y1; 
			ymax = y2;
			
			if(y2 < y1) 
			{
				ymin = y2; 
				ymax = y1;
			}
			
			if ((y1 >= 0) && (y2	 >= 0)) 
			{
				if(dx == 0) 
				{
					for(y = ymin; y <= ymax; y = y + 1) SetPixel(pen.Color,x1, y);
				}
				if(dy == 0) 
				{
					for(x = x1; x <= x2; x = x + 1) SetPixel(pen.Color,x, y1);
				}
				if(dy != 0 && dx != 0) 
				{
					m = ((double)dy / dx);
					if(dx >= Math.Abs(dy)) 
					{
						for(x = x1; x <= x2; x = x + 1) 
						{
							// Math.Round rounds halves to even. From (0,0) to (4,2), m = 0.5 gives
							// y = 0, 1, 1, 2, 2 for x = 0 to 4.
							y = (int)Math.Round(m * (x - x1) + y1);
							SetPixel(pen.Color,x, y);
						}
					}
					else 
					{
						for(y = ymin; y <= ymax; y = y + 1) 
						{
							x = (int)Math.Round(((y - y1) / m) + x1);
							SetPixel(pen.Color,x, y);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Same walk as DrawLine, but it only sets the green byte to 255 and keeps the others,
		/// adding green to the pixels already there.
		/// </summary>
		public void DrawGreenLine(int x1,int y1, int x2, int y2) 
		{
			int x, y, dx, dy, ymin, ymax;
			double m;  
			
			if (y1>=Height) y1=Height-1;
			if (y2>=Height) y2=Height-1;
			if (x1>=Width) x1=Width-1;
			if (x2>=Width) x2=Width-1;
			
			if (y1<0) y1=0;
			if (y2<0) y2=0;
			if (x1<0) x1=0;
			if (x2<0) x2=0;
			
			dx = x2-x1; 
			dy = y2-y1; 

			ymin = y1; 
			ymax = y2;
			
			if(y2 < y1) 
			{
				ymin = y2; 
				ymax = y1;
			}
			
			if ((y1 >= 0) && (y2	 >= 0)) 
			{
				if(dx == 0) 
				{
					for(y = ymin; y <= ymax; y = y + 1) SetGreenPixel(x1, y);
				}
				if(dy == 0) 
				{
					for(x = x1; x <= x2; x = x + 1) SetGreenPixel(x, y1);
				}
				if(dy != 0 && dx != 0) 
				{
					m = ((double)dy / dx);
					if(dx >= Math.Abs(dy)) 
					{
						for(x = x1; x <= x2; x = x + 1) 
						{
							y = (int)Math.Round(m * (x - x1) + y1);
							SetGreenPixel(x, y);
						}
					}
					else 
					{
						for(y = ymin; y <= ymax; y = y + 1) 
						{
							x = (int)Math.Round(((y - y1) / m) + x1);
							SetGreenPixel(x, y);
						}
					}
				}
			}
		}
		/// <summary>
		/// Same walk as DrawLine, setting only the red byte to 255.
		/// </summary>
		public void DrawRedLine(int x1,int y1, int x2, int y2) 
		{
			int x, y, dx, dy, ymin, ymax;
			double m;  
			
			if (y1>=Height) y1=Height-1;
			if (y2>=Height) y2=Height-1;
			if (x1>=Width) x1=Width-1;
			if (x2>=Width) x2=Width-1;
			
			if (y1<0) y1=0;
			if (y2<0) y2=0;
			if (x1<0) x1=0;
			if (x2<0) x2=0;
			
			dx = x2-x1; 
			dy = y2-y1; 

			ymin = y1; 
			ymax = y2;
			
			if(y2 < y1) 
			{
				ymin = y2; 
				ymax = y1;
			}
			
			if ((y1 >= 0) && (y2	 >= 0)) 
			{
				if(dx == 0) 
				{
					for(y = ymin; y <= ymax; y = y + 1) SetRedPixel(x1, y);
				}
				if(dy == 0) 
				{
					for(x = x1; x <= x2; x = x + 1) SetRedPixel(x, y1);
				}
				if(dy != 0 && dx != 0) 
				{
					m = ((double)dy / dx);
					if(dx >= Math.Abs(dy)) 
					{
						for(x = x1; x <= x2; x = x + 1) 
						{
							y = (int)Math.Round(m * (x - x1) + y1);
							SetRedPixel(x, y);
						}
					}
					else 
					{
						for(y = ymin; y <= ymax; y = y + 1) 
						{
							x = (int)Math.Round(((y - y1) / m) + x1);
							SetRedPixel(x, y);
						}
					}
				}
			}
		}
		/// <summary>
		/// Offset plus 1 is green in the B,G,R,A layout; the offset rule is the same as in
		/// SetPixel.
		/// </summary>
		public void SetGreenPixel(int x, int y) 
		{
			int s;
			s=x*4+y*Width*4;
			
			PixelBuffer[s+1] = 255;
		}
		public void SetRedPixel(int x, int y) 
		{
			int s;
			s=x*4+y*Width*4;
			
			PixelBuffer[s+2] = 255;
		}
		/// <summary>
		/// Walks the buffer in row order, four bytes per pixel, in the same layout as SetPixel.
		/// </summary>
		public void Clear(Color color) 
		{
			int i, j, p;
			
			p = 0;
			for(i=0;i<Height;i++) 		
				for(j=0;j<Width;j++)
				{
					PixelBuffer[p]=color.B;
					PixelBuffer[p+1]=color.G;
					PixelBuffer[p+2]=color.R;
					PixelBuffer[p+3]=255;
					p=p+4;
				}
		}
		public void SaveSignal(int Data, int CurrentTime) 
		{
			if(Setting.SaveMode != 0) 
			{
				if(Setting.FileStatus == 0) 
				{
					Setting.RecordingFileStream = new FileStream(Setting.RecordingFileName+".Trace", FileMode.Create, FileAccess.Write);
					Setting.RecordingBinaryWriter = new BinaryWriter(Setting.RecordingFileStream);
					Setting.FileStatus =1;
				} 
				if(Setting.FileStatus == 1) 
				{
					// Example: RecordingTime 5 with ScopeSampleRate 10 records only times 0 to 49.
					if(CurrentTime < Setting.RecordingTime*Setting.ScopeSampleRate) 
					{
						Setting.RecordingBinaryWriter.Write(Data);
					}						
				} 
				if(Setting.FileStatus == 2) 
				{
					Setting.RecordingFileStream.Close();
					Setting.FileStatus =3;
				}
			}
		}
	}
}

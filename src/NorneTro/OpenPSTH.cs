/*
 * Loads a spike-recording file through PSTHControl1 and lets the user tune the trial range, bin
 * size, bin window, scale, spike channel and analysis mode. After each change the form re-runs the
 * histogram and mode analysis, draws the histogram into a bitmap shown in the picture box, and
 * lists the results in textBox1. Results can be appended as tab-separated rows to a result file
 * whose first line is a mode marker. PSTHControl1.FileBuffer is the shared state: update_inputs
 * copies the clamped control values into it, then analysis reads it. Most handlers call them in
 * that order.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;

namespace NorneTro
{
	/// <summary>
	/// One loaded file at a time lives in PSTHControl1.FileBuffer. Every handler rewrites that
	/// buffer in place and passes it by ref to PSTHControl1's methods, so no per-call copies of the
	/// settings exist.
	/// </summary>
	public class OpenPSTH : Form
	{
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ToolStripMenuItem saveAaPictureToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveAsTextToolStripMenuItem;
		private SaveFileDialog saveFileDialog1;

		/// <summary>
		/// Drawing target for DrawPSTH. Its 960 by 405 size matches PSTHpictureBox, and this same
		/// object is reassigned to the picture box after each redraw.
		/// </summary>
		private Bitmap bPSTH = new Bitmap(960,405);
		private Bitmap bFreq = new Bitmap(960,405);
		private Bitmap bISI = new Bitmap(960,405);
		private Bitmap bSpectro = new Bitmap(960,405);
		
		/// <summary>
		/// Shown in the title, used to build the default export names, and written as the first
		/// cell of each saved result row. It stays empty until a file opens.
		/// </summary>
		private String opened_filename = "";
		public  PSTHControl PSTHControl1 = new PSTHControl();
		public  int StepNext = 0; 
		public string PicObj;
		/// <summary>
		/// Starts as "Result.txt" on load and then follows ResultFileNametextBox through its
		/// TextChanged handler. All three save methods read it.
		/// </summary>
		private string SaveResultFileName;
		private CheckBox checkBox_simple;
		private TextBox textBox_scale;
		private ComboBox SpikeChannelCombo;
		private Label label10;
		private Label label1;
		private TextBox ResultFileNametextBox;
		private Button Browsebutton;
		private Button SaveResultbutton;
		private TextBox CommenttextBox;
		private NumericUpDown BinFromNumericUpDown;
		private NumericUpDown BinToNumericUpDown;
		private Label label11;
		private Label label12;
		/// <summary>
		/// Set to 1 by the menu Open. SavePSTH clears it, and SaveFrequency adds an extra line
		/// break before its first row while it is 1.
		/// </summary>
		private byte NewFile = 0;
		private int ReadyAnalys = 1;
		private GroupBox GroupStim;
		private NumericUpDown Time0NumericUpDown;
		private NumericUpDown Time1NumericUpDown;
		private NumericUpDown Time2NumericUpDown;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label13;
		private Label label14;
		private GroupBox groupBox3;
		private Label label15;
		private TextBox textBox1;
		private NumericUpDown TrialFromNumericUpDown;
		private Label label16;
		private NumericUpDown TrialToNumericUpDown;
		private Label label17;
		private ContextMenuStrip RightClickmnu;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem SavePictureMenu;
		private ToolStripMenuItem CopyPictureMenu;
		private ToolStripMenuItem ZoomMenu;
		private ToolStripSeparator toolStripSeparator2;
		
		private TabControl PSTHtabControl;
		private TabPage PSTH;
		private TabPage StandardMode;
		private TabPage MultiEventMode;
		private TabPage SpinalMode;
		private Label label19;
		private GroupBox groupStandard;
		private Label label20;
		private RadioButton radioButtonMean2;
		private RadioButton radioButtonMean1;
		private NumericUpDown SpanNumericUpDown;
		private Label label21;
		private NumericUpDown SpinalStimulationStartPointnumericUpDown;
		private NumericUpDown BinSizeUpDown;
		private Label label18;
		private Label label22;
		private PictureBox PSTHpictureBox;
		private HScrollBar hScrollBar1;
		private TabControl tabControl1;
		
		
		/// <summary>
		/// The channel and simple flags are reset before the dialog, so they are reset even when
		/// the user cancels.
		/// </summary>
		private void openToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			PSTHControl1.FileBuffer.CurrentChannelNumber = 1;
			PSTHControl1.FileBuffer.SimplePSTH = 0;
			

			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{

				// A return of -1 means the file was rejected. The message is shown and the whole
				// form closes.
				if(PSTHControl1.OpenPSTHfile(openFileDialog1.FileName,ref PSTHControl1.FileBuffer) == -1)
				{
					MessageBox.Show("PSTH File Inavlid");
					Close( );
				}
				else
				{
					opened_filename = openFileDialog1.FileName;
					this.Text = "PSTH Analysis " + opened_filename;
					// The scroll range counts bins. A RecoringTime of 5000 with BinSize 10 gives a
					// maximum of 500.
					hScrollBar1.Maximum = PSTHControl1.FileBuffer.RecoringTime / PSTHControl1.FileBuffer.BinSize;
					PSTHControl1.FileBuffer.BinFrom = 0;
					TrialToNumericUpDown.Value = PSTHControl1.FileBuffer.TrialNumbers;
					TrialFromNumericUpDown.Value = 1;

					// Integer division, so 5000 becomes 5 and 5999 also becomes 5.
					BinToNumericUpDown.Value = PSTHControl1.FileBuffer.RecoringTime/1000;		
					PSTHControl1.OKSave = 1;
					// Setting TrialTo and the other control values above raises
					// Inputs_ValueChanged when a value really changes, so analysis may already
					// have run. This explicit pass makes sure it runs once more with every setting
					// applied.
					update_inputs();		
					analysis();
					NewFile = 1;
				}
			}
		}

		/// <summary>
		/// Raised when the scroll bar gains or loses mouse capture, for example at the end of a
		/// drag. It copies the final position into BinFrom so the analysis window follows the
		/// thumb.
		/// </summary>
		private void hScrollBar1_MouseCaptureChanged(object sender, System.EventArgs e)
		{
			BinFromNumericUpDown.Value = hScrollBar1.Value;
			update_inputs();
			analysis();
		}

		/// <summary>
		/// Runs the histogram and the current mode's analysis on FileBuffer, then turns
		/// PSTHControl1.PSTHResult into text for textBox1. It expects update_inputs to have filled
		/// the buffer first.
		/// </summary>
		private void analysis()
		{
		
			
			int i,j;
			int analysis_ok = 0;
			int pretime = (int)Time0NumericUpDown.Value ;
			int stimtime = (int)Time1NumericUpDown.Value;
			int inttime = (int)Time2NumericUpDown.Value;
			// Integer division of the recording time by 1000, so 60500 gives 60.
			int postspantime = PSTHControl1.FileBuffer.RecoringTime / 1000;
			int cycles;
			String output , outputSave;
		
			// With postspantime 60, pretime 20 and inttime 30, cycles = floor(40 / 30) = 1. A
			// pretime beyond postspantime gives a negative count.
			cycles = (int)Math.Floor((double)(postspantime - pretime) / inttime);


			// The flag only gates the histogram redraw and the Save button below. The
			// mode-specific analysis further down runs either way.
			if(PSTHControl1.PSTHMode==1 && (inttime==0 || cycles <0))
				analysis_ok = 1;
			
			if(analysis_ok == 0)
			{
				// psth runs before DrawPSTH on the same buffer. The bitmap is then reassigned so
				// the picture box repaints with the new drawing.
				PSTHControl1.psth(ref PSTHControl1.FileBuffer);	
				PSTHControl1.DrawPSTH(ref bPSTH,ref PSTHControl1.FileBuffer);
				PSTHpictureBox.Image = bPSTH;
				PSTHControl1.OKSave = 1;
				// Each successful save disables this button again, so another row needs a fresh
				// analysis or a result-tab change.
				SaveResultbutton.Enabled = true;
			}
			
			// PSTHMode comes from AnalysisSettingMode: 0 is Standard, 1 is MultiEvent and 2 is
			// Spinal. Any other value skips the mode analysis and only lists whatever results are
			// already held.
			if(PSTHControl1.PSTHMode == 0)
				PSTHControl1.StandardAnalysis(ref PSTHControl1.FileBuffer);
			else if(PSTHControl1.PSTHMode == 1)
				PSTHControl1.MultiEventAnalysis(ref PSTHControl1.FileBuffer,pretime,stimtime,inttime);
			else if(PSTHControl1.PSTHMode == 2)
				PSTHControl1.SpinalAnalysis(ref PSTHControl1.FileBuffer,(int)SpinalStimulationStartPointnumericUpDown.Value);

			

			
			
				// No separator is added between entries, so they run together unless their own
				// Text supplies line breaks.
				output = "";
				outputSave = "";

				// Lists entries 0 to PSTHResultNumbers - 1. Zero results leave textBox1 empty.
				for(i = 0 ; i < PSTHControl1.PSTHResultNumbers  ; i++)
				{
					
						
					// Show codes for display: 0 or more shows the label, 1 adds the value rounded
					// to 3 places, 2 adds "?" and 3 adds "!". A negative code shows nothing.
					output = "";
					if(PSTHControl1.PSTHResult[i].Show >= 0)
						output = PSTHControl1.PSTHResult[i].Text ;

					if(PSTHControl1.PSTHResult[i].Show == 1)
						output += Convert.ToString(Math.Round(PSTHControl1.PSTHResult[i].Data,3));

					if(PSTHControl1.PSTHResult[i].Show == 2)
						output += "?";

					if(PSTHControl1.PSTHResult[i].Show == 3)
						output += "!";

					
					outputSave += output ;
				}
			
						
				textBox1.Text = outputSave ;

			
		}

		/// <summary>
		/// Copies the controls into FileBuffer and clamps each value against the recording.
		/// Corrected values are written back to their controls. Each such assignment raises
		/// Inputs_ValueChanged, which re-enters this method and analysis with the corrected value
		/// before this call continues.
		/// </summary>
		private void update_inputs()
		{
			
			int tmp, p;

			if(TrialFromNumericUpDown.Value > PSTHControl1.FileBuffer.TrialNumbers)
				TrialFromNumericUpDown.Value =  PSTHControl1.FileBuffer.TrialNumbers;
			
			if(TrialFromNumericUpDown.Value >  TrialToNumericUpDown.Value)
				TrialFromNumericUpDown.Value =  TrialToNumericUpDown.Value;

			// The controls count trials from 1 and the buffer from 0, so trials 1 to 10 become
			// TrialFrom 0 and TrialTo 9.
			PSTHControl1.FileBuffer.TrialFrom = (int)(TrialFromNumericUpDown.Value - 1);
			PSTHControl1.FileBuffer.TrialTo = (int)(TrialToNumericUpDown.Value - 1 );
			
			//Latency Analysis Settings
			if(SpanNumericUpDown.Value > PSTHControl1.FileBuffer.RecoringTime)
				SpanNumericUpDown.Value = 0;

			// A span larger than the recording time was reset to 0 just above, so SpanActivity
			// never exceeds RecoringTime.
			PSTHControl1.FileBuffer.SpanActivity = (int)SpanNumericUpDown.Value ;

						
			tmp =(int)BinSizeUpDown.Value;
			// A bin size of 0 becomes 1, which keeps the divisions by BinSize below from dividing
			// by zero.
			if(tmp == 0)
				tmp =1;

			// The bin size is capped at the recording length. Recording 5000 with bin 8000 gives
			// bin 5000, which is one bin.
			if(tmp >= PSTHControl1.FileBuffer.RecoringTime)
			{
				tmp = PSTHControl1.FileBuffer.RecoringTime;
				
				BinSizeUpDown.Value = tmp;
			}
			
			// When RecoringTime is 0 or negative, the cap above leaves tmp at or below 0. The
			// whole bin, scale and channel update is then skipped.
			if(tmp > 0)
			{
				PSTHControl1.FileBuffer.BinSize = tmp;
				hScrollBar1.Maximum = PSTHControl1.FileBuffer.RecoringTime / PSTHControl1.FileBuffer.BinSize;
				
				// Parsed with the current culture. Text that does not parse sets BinScale to 0.
				double.TryParse(textBox_scale.Text, out PSTHControl1.FileBuffer.BinScale);
				PSTHControl1.FileBuffer.BinFrom = (int)BinFromNumericUpDown.Value;
				PSTHControl1.FileBuffer.BinTo = (int)BinToNumericUpDown.Value;
				
				// BinTo is limited to the bin count. Recording 5000 with bin 10 allows at most
				// 500, so a BinTo of 800 becomes 500 and is written back.
				if(PSTHControl1.FileBuffer.BinTo > PSTHControl1.FileBuffer.RecoringTime/PSTHControl1.FileBuffer.BinSize)
				{
					if(PSTHControl1.FileBuffer.BinSize > PSTHControl1.FileBuffer.RecoringTime)
						PSTHControl1.FileBuffer.BinSize = PSTHControl1.FileBuffer.RecoringTime ;
					
					PSTHControl1.FileBuffer.BinTo = PSTHControl1.FileBuffer.RecoringTime/PSTHControl1.FileBuffer.BinSize ;
					BinToNumericUpDown.Value = PSTHControl1.FileBuffer.BinTo;
					
				}

				// A ScrollBar rejects values outside Minimum to Maximum. An out-of-range BinFrom
				// therefore parks the thumb at the minimum, and BinFrom itself is corrected next.
				if(BinFromNumericUpDown.Value < hScrollBar1.Minimum || BinFromNumericUpDown.Value > hScrollBar1.Maximum)
					hScrollBar1.Value = hScrollBar1.Minimum ;
				else
					hScrollBar1.Value = (int) BinFromNumericUpDown.Value;

				// A BinFrom beyond the bin count restarts the window at bin 0.
				if(PSTHControl1.FileBuffer.BinFrom > PSTHControl1.FileBuffer.RecoringTime/PSTHControl1.FileBuffer.BinSize)
				{
					if(PSTHControl1.FileBuffer.BinSize > PSTHControl1.FileBuffer.RecoringTime)
						PSTHControl1.FileBuffer.BinSize = PSTHControl1.FileBuffer.RecoringTime ;

					
					PSTHControl1.FileBuffer.BinFrom = 0 ;
					BinFromNumericUpDown.Value = PSTHControl1.FileBuffer.BinFrom;
				}
				
				// An inverted window is collapsed. BinFrom 300 with BinTo 200 gives both 300.
				if(PSTHControl1.FileBuffer.BinFrom > PSTHControl1.FileBuffer.BinTo)
				{
					PSTHControl1.FileBuffer.BinTo = PSTHControl1.FileBuffer.BinFrom;
					BinToNumericUpDown.Value = PSTHControl1.FileBuffer.BinFrom;
				}
				p = Convert.ToInt32(SpikeChannelCombo.Text);
				// Channel p becomes the mask 2^(p-1), one bit per channel: 1 gives 1, 3 gives 4
				// and 8 gives 128.
				PSTHControl1.FileBuffer.CurrentChannelNumber = (int) Math.Pow(2,(p-1));
			
			}
		}

		private void saveAaPictureToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			saveFileDialog1.Filter = "Bitmap files (*.PNG)|*.PNG";
			// The default name keeps the source extension, so data.psth becomes data.psth.PNG. The
			// text export drops it.
			saveFileDialog1.FileName = Path.GetFileName(opened_filename) + ".PNG";
			
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				PSTHpictureBox.Image.Save(saveFileDialog1.FileName);	
			}
		}


		/// <summary>
		/// Writes each FileBuffer.PSTH value on its own line with no line break after the last. For
		/// example, values 3, 0, 5 give "3", "0", "5" on three lines.
		/// </summary>
		private void saveAsTextToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			int i;
			int DataLength = PSTHControl1.FileBuffer.PSTH.Length ;

			saveFileDialog1.Filter = "Text files (*.txt)|*.txt";
			saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(opened_filename) + ".txt";
			
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// File.CreateText replaces an existing file. saveFileDialog1 has OverwritePrompt
				// off, so the user is not warned.
				StreamWriter sw = File.CreateText(saveFileDialog1.FileName);
				try
				{
					for(i=0;i<DataLength;i++)
					{
						sw.Write(Convert.ToString(PSTHControl1.FileBuffer.PSTH[i]));
						if(i+1 != DataLength)
							sw.WriteLine("");
					
					}
				}
				finally
				{
					if(sw != null)
						sw.Dispose();
				}
				
			}
		}

		private void checkBox_simple_CheckedChanged(object sender, System.EventArgs e)
		{
			if(checkBox_simple.Checked)
				PSTHControl1.FileBuffer.SimplePSTH = 1;
			else
				PSTHControl1.FileBuffer.SimplePSTH = 0;


			update_inputs();
			analysis();
		}

		/// <summary>
		/// Accepts only digits with at most one dot, and rejects empty text or a lone dot. "2.5" is
		/// accepted, while "2.5.1", "-1" and "" leave Scale unchanged. Only the histogram is
		/// redrawn; analysis and textBox1 are not refreshed.
		/// </summary>
		private void textBox_scale_TextChanged(object sender, System.EventArgs e)
		{
			
			char[] ch = new char[100];
			int i;
			int error = 0;

			ch = textBox_scale.Text.ToCharArray();

			for(i=0;i<ch.Length;i++)
			{
				if(ch[i] != '0' && ch[i] != '1' && ch[i] != '2' && ch[i] != '3' && ch[i] != '4' && ch[i] != '5' && ch[i] != '6' && ch[i] != '7' && ch[i] != '8' && ch[i] != '9' && ch[i] != '.')
					error = 1;
			}	
	
			// A second dot makes IndexOf and LastIndexOf differ, so "1.2.3" is rejected here.
			if(textBox_scale.Text=="" || textBox_scale.Text=="." || textBox_scale.Text.IndexOf('.') != textBox_scale.Text.LastIndexOf('.'))
				error = 1;

			if(error == 0)
			{
				PSTHControl1.FileBuffer.Scale = Convert.ToDouble(textBox_scale.Text);
				PSTHControl1.psth(ref PSTHControl1.FileBuffer);
				PSTHControl1.DrawPSTH(ref bPSTH,ref PSTHControl1.FileBuffer);
				PSTHpictureBox.Image = bPSTH;
			}

		}


		private void SaveResultbutton_Click(object sender, System.EventArgs e)
		{
			// The designer puts one page into tabControl1, so index 0 (SavePSTH) is the case
			// reached with this layout. An index with no case saves nothing.
			switch(tabControl1.SelectedIndex)
			{
				case 0:
					SavePSTH();
					break;
				case 1:
					SaveISI();
					break;
				case 2:
					SaveFrequency();
					break;
			}
			

		}

		/// <summary>
		/// Result file layout: the first line is the mode marker plus a tab. The second line holds
		/// File Name, Comment, Channel and each saved result's SaveText. Each save then adds one
		/// tab-separated row.
		/// </summary>
		private void SavePSTH()
		{
			byte tab  = 9;
			byte cr =13;
			
			int Refused=0;
			int i;
			String AnalysisMode="", preAnalysis = "";
			
			try
			{
				
				// An empty name refuses the save with a message. Otherwise the field is refreshed
				// from the text box.
				if(ResultFileNametextBox.Text != "")
					SaveResultFileName = ResultFileNametextBox.Text;
				
				
				if(ResultFileNametextBox.Text=="")
				{
					Refused = 1;
					MessageBox.Show("Please select result file name.");
				}
				
				
				preAnalysis = "";
				
				String PSTHdic = "Standard PSTH Analysis Mode, Don't Remove This line.";
				String Multidic = "MultiEvent PSTH Analysis Mode, Don't Remove This line.";
				String Spinaldic = "Spinal PSTH Analysis Mode, Don't Remove This line.";
				
				// IndexOf == 0 means the marker sits at the very start of the file. A file whose
				// start matches a different mode sets Refused 1, and preAnalysis names that mode
				// for the message.
				if(Refused == 0 && File.Exists(SaveResultFileName))
				{
					Refused = 0;
					StreamReader sr = new StreamReader(SaveResultFileName);
					string strbuf = sr.ReadToEnd();
					int found1 = strbuf.IndexOf(PSTHdic);
					int found2 = strbuf.IndexOf(Multidic);
					int found3 = strbuf.IndexOf(Spinaldic);
					sr.Close();

					if(found1 == 0 && PSTHControl1.PSTHMode!=0)
					{
						preAnalysis = "Standard ";
						Refused = 1;
					}
					if(found2 == 0 && PSTHControl1.PSTHMode!=1)
					{
						preAnalysis = "MultiEvent ";
						Refused = 1;
					}
					if(found3 == 0 && PSTHControl1.PSTHMode!=2)
					{
						preAnalysis = "Spinal ";
						Refused = 1;
					}
					
					// No marker at the start means the file belongs to another kind of result, so
					// Refused 2 blocks the save.
					if(found1 != 0 && found2 != 0 && found3 != 0)
						Refused = 2;
					
						if(Refused == 1)
						{
							MessageBox.Show( " ''" + saveFileDialog1.FileName + "''" + (char)cr + " is exist as " + preAnalysis + "PSTH Analysis Mode., Please change result file names." );
							ResultFileNametextBox.Text = "";
						}
						if(Refused == 2)
						{
							MessageBox.Show( " ''" + saveFileDialog1.FileName + "''" + (char)cr + " is exist as diffrent Mode., Please change result file names." );
							ResultFileNametextBox.Text = "";
						}

				}

				
				// These marker strings are what the checks here, in SaveFrequency and in
				// Browsebutton_Click look for, so all copies must stay identical.
				if(PSTHControl1.PSTHMode == 0)
					AnalysisMode = PSTHdic ;
				if(PSTHControl1.PSTHMode == 1)
					AnalysisMode = Multidic;
				if(PSTHControl1.PSTHMode == 2)
					AnalysisMode = Spinaldic;

				// Refused stays 0 only when a result name is given and any existing file starts
				// with this mode's marker. Only then is anything written.
				if(Refused == 0)
				{
					// The header is written only when the file is new, since AppendText creates
					// it. The header ends without a line break; the data row's leading WriteLine
					// ends it.
					if(!File.Exists(SaveResultFileName))
					{
					
						// Write
						StreamWriter sw = File.AppendText(SaveResultFileName);
				
						try
						{
							sw.Write(AnalysisMode);
							sw.Write((char)tab);
							sw.WriteLine();

							sw.Write("File Name");
							sw.Write((char)tab);
							sw.Write("Comment");
							sw.Write((char)tab);
							sw.Write("Channel");
							sw.Write((char)tab);

							for(i=0;i<PSTHControl1.PSTHResultNumbers+1;i++)
							{
								if(PSTHControl1.PSTHResult[i].Save == 1)
								{
									sw.Write(PSTHControl1.PSTHResult[i].SaveText );
									sw.Write((char)tab);
								}
							}
						}
						finally
						{
							if(sw != null)
								sw.Dispose();
						}
					}

					// Append lines to a file
					StreamWriter swa = File.AppendText(SaveResultFileName);
				
					try
					{
						// The leading WriteLine ends the header or the previous row. Each row
						// therefore ends with a tab and stays open until the next save.
						swa.WriteLine();
						NewFile = 0;

						swa.Write(opened_filename );
						swa.Write((char)tab);
						swa.Write(CommenttextBox.Text);
						swa.Write((char)tab);
						// The channel column holds the bit mask, so channel 3 is written as 4.
						swa.Write(PSTHControl1.FileBuffer.CurrentChannelNumber);
						swa.Write((char)tab);

						for(i=0;i<PSTHControl1.PSTHResultNumbers+1;i++)
						{
							if(PSTHControl1.PSTHResult[i].Save == 1)
							{
								// In saved rows, Show 3 is written as "!", Show 1 or -1 as the
								// value and Show 2 or 5 as "?". Other codes write no cell.
								if(PSTHControl1.PSTHResult[i].Show == 3)
								{
									swa.Write("!");
									swa.Write((char)tab);
								}
								else
									if(PSTHControl1.PSTHResult[i].Show == 1 || PSTHControl1.PSTHResult[i].Show == -1)
									{
										// Keeps one decimal and truncates toward zero. 12.38
										// becomes 123.8, then 123, then 12.3, and -1.27 becomes
										// -1.2.
										swa.Write(Convert.ToString( (long)(PSTHControl1.PSTHResult[i].Data*10) / 10.0));
										swa.Write((char)tab);
									}
									else
										if(PSTHControl1.PSTHResult[i].Show == 5 || PSTHControl1.PSTHResult[i].Show == 2)
										{
											swa.Write("?");
											swa.Write((char)tab);
							
										}
								
							}
						}
					}
					finally
					{
						if(swa != null)
							swa.Dispose();
					}
					SaveResultbutton.Enabled = false;

				}
			}

			catch
			{
				// Any exception while reading or writing ends up here. Clearing the name also
				// clears SaveResultFileName through TextChanged.
				MessageBox.Show("Saving File is Faield! ");
				ResultFileNametextBox.Text = "";
			}

		}

		/// <summary>
		/// Saves the ISI table under its own marker. An existing file that does not start with that
		/// marker is refused. Each row holds ISI[0] to ISI[1000], so the array needs at least 1001
		/// entries.
		/// </summary>
		private void SaveISI()
		{
			byte tab  = 9;
			byte cr =13;
			
			int Refused=0;
			int i;
			String AnalysisMode;

			try
			{
				if(ResultFileNametextBox.Text != "")
					SaveResultFileName = ResultFileNametextBox.Text;

				if(ResultFileNametextBox.Text=="")
				{
					Refused = 1;
					MessageBox.Show("Please select result file name.");
				}

				String ISIdic = "ISI Analysis Mode, Don't Remove This line.";

				if (Refused == 0 && File.Exists(SaveResultFileName))
				{
					Refused = 0;
					StreamReader sr = new StreamReader(SaveResultFileName);
					string strbuf = sr.ReadToEnd();
					int found3 = strbuf.IndexOf(ISIdic);
					sr.Close();

					if(found3 != 0)
					{
						Refused = 1;
					}
					if(Refused == 1)
					{
						MessageBox.Show( " ''" + saveFileDialog1.FileName + "''" + (char)cr + " is exist as diffrent Mode., Please change result file names." );
						ResultFileNametextBox.Text = "";
					}

				}

				if(Refused == 0)
				{

					AnalysisMode = ISIdic ;
			
					if(!File.Exists(SaveResultFileName))
					{
					
						// Write
						StreamWriter sw = File.AppendText(SaveResultFileName);
				

						try
						{
							sw.Write(AnalysisMode);
							sw.Write((char)tab);
							sw.WriteLine();

							sw.Write("File Name");
							sw.Write((char)tab);
							sw.Write("Comment");
							sw.Write((char)tab);
							sw.Write("Channel");
							sw.Write((char)tab);

							// 1001 column headers, "0ms" to "1000ms", matching the 1001 values
							// written per row.
							for(i=0;i<=1000;i++)
							{
								sw.Write(Convert.ToString(i)+"ms");
								sw.Write((char)tab);
							}
						
						}
				
						finally
						{
							if(sw != null)
								sw.Dispose();
						}
					}

					// Append lines to a file
					StreamWriter swa = File.AppendText(SaveResultFileName);
				
					try
					{
				
						swa.WriteLine();
				
						swa.Write(opened_filename );
						swa.Write((char)tab);
						swa.Write(CommenttextBox.Text);
						swa.Write((char)tab);
						swa.Write(PSTHControl1.FileBuffer.CurrentChannelNumber);
						swa.Write((char)tab);

						for(i=0;i<=1000;i++)
						{
							swa.Write(Convert.ToString(PSTHControl1.FileBuffer.ISI[i]));
							swa.Write((char)tab);
									
						}
					}
					finally
					{
						if(swa != null)
							swa.Dispose();
					}
				
					SaveResultbutton.Enabled = false;

				}
			}
			catch
			{
				MessageBox.Show("Saving File is Faield! ");
				ResultFileNametextBox.Text = "";
			}

		}

		/// <summary>
		/// Uses the same three PSTH markers as SavePSTH. A file that starts with none of them
		/// passes the check and is appended to. Rows here have no Channel column and end with a
		/// line break.
		/// </summary>
		private void SaveFrequency()
		{
			byte tab  = 9;
			byte cr =13;
			
			int Refused=0;
			int i;
			String preAnalysisMode = "", AnalysisMode = "";
			
			try
			{
				if(ResultFileNametextBox.Text != "")
					SaveResultFileName = ResultFileNametextBox.Text;

				if(ResultFileNametextBox.Text=="")
				{
					Refused = 1;
					MessageBox.Show("Please select result file name.");
				}

				String PSTHdic = "Standard PSTH Analysis Mode, Don't Remove This line.";
				String Multidic = "MultiEvent PSTH Analysis Mode, Don't Remove This line.";
				String Spinaldic = "Spinal PSTH Analysis Mode, Don't Remove This line.";
			
				if(Refused == 0 && File.Exists(SaveResultFileName))
				{
					Refused = 0;
				
					StreamReader sr = new StreamReader(SaveResultFileName);
				
					string strbuf = sr.ReadToEnd();
				
					int found1 = strbuf.IndexOf(PSTHdic);
					int found2 = strbuf.IndexOf(Multidic);
					int found3 = strbuf.IndexOf(Spinaldic);
				
					sr.Close();

					if(found1 == 0 && PSTHControl1.PSTHMode!=0)
					{
						preAnalysisMode = "Standard ";
						Refused = 1;
					}
					if(found2 == 0  && PSTHControl1.PSTHMode!=1)
					{
						preAnalysisMode = "MultiEvent ";
						Refused = 1;
					}
					if(found3 == 0 && PSTHControl1.PSTHMode!=2)
					{
						preAnalysisMode = "Spinal ";
						Refused = 1;
					}
					
						if(Refused == 1)
						{
							MessageBox.Show( " ''" + saveFileDialog1.FileName + "''" + (char)cr + " is exist as " + preAnalysisMode + "PSTH Analysis Mode., Please change result file names." );
							ResultFileNametextBox.Text = "";
						}

				}
			
				if(PSTHControl1.PSTHMode == 0)
					AnalysisMode = PSTHdic ;
				if(PSTHControl1.PSTHMode == 1)
					AnalysisMode = Multidic;
				if(PSTHControl1.PSTHMode == 2)
					AnalysisMode = Spinaldic;

				if(Refused == 0)
				{
					if(!File.Exists(SaveResultFileName))
					{
					
						// Write
						StreamWriter sw = File.AppendText(SaveResultFileName);
				
						try
						{
							sw.Write(AnalysisMode);
							sw.Write((char)tab);
							sw.WriteLine();

							sw.Write("File Name");
							sw.Write((char)tab);
							sw.Write("Comment");
							sw.Write((char)tab);

							// The header has no Channel column, and the trailing WriteLine ends
							// the header line itself.
							for(i=0;i<PSTHControl1.PSTHResultNumbers+1;i++)
							{
								if(PSTHControl1.PSTHResult[i].Save == 1)
								{
									sw.Write(PSTHControl1.PSTHResult[i].SaveText );
									sw.Write((char)tab);
								}
							}
											
							sw.WriteLine();
						}
						finally
						{
							if(sw != null)
								sw.Dispose();
						}
					}

					// Append lines to a file
					StreamWriter swa = File.AppendText(SaveResultFileName);
				
					try
					{
						// The extra line break appears only for the first save after a menu Open,
						// which leaves a blank line before that row.
						if(NewFile == 1)
						{
							swa.WriteLine();
							NewFile = 0;
						}
						swa.Write(opened_filename );
						swa.Write((char)tab);
						swa.Write(CommenttextBox.Text);
						swa.Write((char)tab);

						for(i=0;i<PSTHControl1.PSTHResultNumbers+1;i++)
						{
							if(PSTHControl1.PSTHResult[i].Save == 1)
							{
								if(PSTHControl1.PSTHResult[i].Show == 3)
								{
									swa.Write("!");
									swa.Write((char)tab);
								}
								else
									if(PSTHControl1.PSTHResult[i].Show == 1)
									{
										// Only Show 1 writes a value here. Show -1 entries write
										// no cell in this format.
										swa.Write(Convert.ToString( (long)(PSTHControl1.PSTHResult[i].Data*10) / 10.0));
										swa.Write((char)tab);
									}
									else
										if(PSTHControl1.PSTHResult[i].Show == 5 || PSTHControl1.PSTHResult[i].Show == 2)
										{
											swa.Write("?");
											swa.Write((char)tab);
							
										}
								
							}
						}
						swa.WriteLine();
					}
					finally
					{
						if(swa != null)
							swa.Dispose();
					}
					SaveResultbutton.Enabled = false;

				}
			}
			catch
			{
				MessageBox.Show("Saving File is Faield! ");
				ResultFileNametextBox.Text = "";
			}

		}

		/// <summary>
		/// update_inputs runs first, then psth. analysis calls psth again unless its MultiEvent
		/// gate skips the histogram.
		/// </summary>
		private void numericUpDown_binsize_ValueChanged(object sender, System.EventArgs e)
		{
			
			update_inputs();
			PSTHControl1.psth(ref PSTHControl1.FileBuffer);
			analysis();
		}

		/// <summary>
		/// Raised while the thumb moves. It feeds the position into BinFrom, which then passes
		/// through the same clamps as typed values.
		/// </summary>
		private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			BinFromNumericUpDown.Value = hScrollBar1.Value;
			update_inputs();
			analysis();
		}

		/// <summary>
		/// Asks for a file as soon as the form loads and closes the form on cancel or on a rejected
		/// file. Channel and simple flags are reset, and the result file defaults to "Result.txt".
		/// </summary>
		private void OpenPSTH_Load(object sender, EventArgs e)
		{
			
			PSTHControl1.FileBuffer.CurrentChannelNumber = 1;
			PSTHControl1.FileBuffer.SimplePSTH = 0;

			SaveResultFileName = "Result.txt";

			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				if(PSTHControl1.OpenPSTHfile(openFileDialog1.FileName,ref PSTHControl1.FileBuffer) == -1)
				{
					MessageBox.Show("File Inavlid!","OpenPSTH");
					Close( );
				}
				else
				{
					opened_filename = openFileDialog1.FileName;
					
					// The designer starts textBox_scale at "1", so the assignment to "5" below
					// changes the text. That raises textBox_scale_TextChanged, which sets Scale to
					// 5 again and redraws.
					PSTHControl1.FileBuffer.Scale = 5;
                    
					this.Text = opened_filename;
                    
					// Channels 1 to 8 are offered. update_inputs reads the combo's Text, not the
					// selected item.
					for(int i=1;i <=8 ; i++)
						SpikeChannelCombo.Items.Add(i);

					SpikeChannelCombo.Text = "1";

					// Divides by the BinSize read from the file, before update_inputs has applied
					// its rule of at least 1.
					hScrollBar1.Maximum = PSTHControl1.FileBuffer.RecoringTime / PSTHControl1.FileBuffer.BinSize;
					PSTHControl1.FileBuffer.BinFrom = 0;

					BinToNumericUpDown.Value = PSTHControl1.FileBuffer.BinTo;

					TrialFromNumericUpDown.Value = 1;
					TrialToNumericUpDown.Value =  PSTHControl1.FileBuffer.TrialNumbers;

					textBox_scale.Text = "5";
					
					PSTHControl1.OKSave = 1;

					// Time1 and Time2 are capped at the recording time. Time1's own handler clamps
					// the same way when a value is typed.
					Time1NumericUpDown.Maximum = PSTHControl1.FileBuffer.RecoringTime;
					Time2NumericUpDown.Maximum = PSTHControl1.FileBuffer.RecoringTime;
					
					// psth runs before analysis here, and analysis calls it again unless the
					// MultiEvent gate applies.
					PSTHControl1.psth(ref PSTHControl1.FileBuffer);

					analysis();
				}
			}
			else
				Close();
		}



		private void ResultFileNametextBox_TextChanged(object sender, System.EventArgs e)
		{
			SaveResultFileName = ResultFileNametextBox.Text;
		}

		private void Time0NumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
		
			analysis();
		}

		/// <summary>
		/// The clamp assignment re-raises this handler, so analysis can run twice for one edit.
		/// </summary>
		private void Time1NumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			if(Time1NumericUpDown.Value > PSTHControl1.FileBuffer.RecoringTime)
				Time1NumericUpDown.Value =  PSTHControl1.FileBuffer.RecoringTime;

			analysis();
		}

		private void Time2NumericUpDown_ValueChanged(object sender, System.EventArgs e)
		{		
			analysis();
		}

		private void CBPSTHMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			AnalysisSettingMode();
		}

		/// <summary>
		/// Maps the PSTHtabControl page to PSTHMode and loads that mode's presets, with a wait
		/// cursor meanwhile. Every preset assignment can raise Inputs_ValueChanged, so partial
		/// analyses run before the final update_inputs and analysis pass.
		/// </summary>
		private void AnalysisSettingMode()
		{
			Cursor = Cursors.WaitCursor;
			
			if( PSTHtabControl.SelectedIndex == 0 )
			{
				PSTHControl1.PSTHMode = 0 ;
				
				groupStandard.Enabled = true;
				GroupStim.Enabled = false;
				
				TrialToNumericUpDown.Value =  PSTHControl1.FileBuffer.TrialNumbers;
				PSTHControl1.FileBuffer.TrialFrom = (int)( TrialFromNumericUpDown.Value - 1 );
				PSTHControl1.FileBuffer.TrialTo = (int)( TrialToNumericUpDown.Value - 1 );
				
				textBox1.Visible = true;

			}
			
			if( PSTHtabControl.SelectedIndex == 1 )
			{
				PSTHControl1.PSTHMode = 1 ;
				
				
				// MultiEvent uses 1000-unit bins. BinTo is set to the raw RecoringTime, and the
				// final update_inputs clamps it to the bin count, so 60000 becomes 60.
				BinSizeUpDown.Value = 1000;
				
				Time1NumericUpDown.Value = 10;
				Time2NumericUpDown.Value = 30;

				BinToNumericUpDown.Maximum = PSTHControl1.FileBuffer.RecoringTime;
				BinFromNumericUpDown.Maximum = PSTHControl1.FileBuffer.RecoringTime;
				BinFromNumericUpDown.Value = 0;
				BinToNumericUpDown.Value = PSTHControl1.FileBuffer.RecoringTime;

				
				groupStandard.Enabled = false;
				GroupStim.Enabled = true;
				TrialToNumericUpDown.Value = PSTHControl1.FileBuffer.TrialNumbers;
				PSTHControl1.FileBuffer.TrialFrom = (int)( TrialFromNumericUpDown.Value - 1 );
				PSTHControl1.FileBuffer.TrialTo = (int)( TrialToNumericUpDown.Value - 1 );
						
				groupStandard.Enabled = true;
			}
			
			if( PSTHtabControl.SelectedIndex == 2 )
			{
				// BinSize changes before PSTHMode becomes 2, so the pass triggered by this
				// assignment still runs under the previous mode.
				BinSizeUpDown.Value = 1;
				PSTHControl1.PSTHMode = 2 ;
				
				BinFromNumericUpDown.Value = 0;
				BinToNumericUpDown.Value = PSTHControl1.FileBuffer.RecoringTime;
				
				groupStandard.Enabled = false;
				GroupStim.Enabled = false;
				TrialToNumericUpDown.Value = PSTHControl1.FileBuffer.TrialNumbers;
				TrialFromNumericUpDown.Value = 1;
				PSTHControl1.FileBuffer.TrialFrom = (int)( TrialFromNumericUpDown.Value - 1 );
				PSTHControl1.FileBuffer.TrialTo = (int)( TrialToNumericUpDown.Value - 1 );

			}

			// The final pass applies every clamp to the presets and refreshes the display.
			update_inputs();
			analysis();

			Cursor = Cursors.Default;
		}
		/// <summary>
		/// Checks the chosen file's opening marker against the current mode. A mismatch refuses the
		/// file and clears the name. A new file, or one with no marker at the start, is accepted.
		/// The accepted path goes into ResultFileNametextBox, which keeps SaveResultFileName in
		/// step.
		/// </summary>
		private void Browsebutton_Click(object sender, EventArgs e)
		{
			String preAnalysis = "";

			byte cr =13;
			
			int Refused=0;
			
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				
				String PSTHdic = "Standard PSTH Analysis Mode, Don't Remove This line.";
				String Multidic = "MultiEvent PSTH Analysis Mode, Don't Remove This line.";
				String Spinaldic = "Spinal PSTH Analysis Mode, Don't Remove This line.";
				
				if(File.Exists(saveFileDialog1.FileName))
				{	
					cr =13;	
					StreamReader sr = new StreamReader(saveFileDialog1.FileName);
				
					string strbuf = sr.ReadToEnd();
				
					int found1 = strbuf.IndexOf(PSTHdic);
					int found2 = strbuf.IndexOf(Multidic);
					int found3 = strbuf.IndexOf(Spinaldic);
					
					sr.Close();

					if(found1 == 0 && PSTHControl1.PSTHMode!=0)
					{
						preAnalysis = "Standard ";
						Refused = 1;
					}
					if(found2 == 0 && PSTHControl1.PSTHMode!=1)
					{
						preAnalysis = "MultiEvent ";
						Refused = 1;
					}
					if(found3 == 0 && PSTHControl1.PSTHMode!=2)
					{
						preAnalysis = "Spinal ";
						Refused = 1;
					}
						
						if(Refused == 1)
						{
							MessageBox.Show( " ''" + saveFileDialog1.FileName + "''" + (char)cr + " is exist as " + preAnalysis + "PSTH Analysis Mode., Please select other result file name." );
							ResultFileNametextBox.Text = "";
						}
				}
				
					if(Refused == 0)
					{
						ResultFileNametextBox.Text = saveFileDialog1.FileName;
						SaveResultFileName = ResultFileNametextBox.Text;
					}
			}
		}

		/// <summary>
		/// Reads both radio buttons, so the result is the same whichever one raised the event. One
		/// click raises CheckedChanged on both buttons, so the update and analysis run twice.
		/// </summary>
		private void radioButtonMean1_CheckedChanged(object sender, EventArgs e)
		{
			if(radioButtonMean1.Checked)
				PSTHControl1.FileBuffer.Dirction = 0;
			if(radioButtonMean2.Checked)
				PSTHControl1.FileBuffer.Dirction = 1;

			update_inputs();
			analysis();
		}

		private void radioButtonMean2_CheckedChanged(object sender, EventArgs e)
		{
			if(radioButtonMean1.Checked)
				PSTHControl1.FileBuffer.Dirction = 0;
			if(radioButtonMean2.Checked)
				PSTHControl1.FileBuffer.Dirction = 1;
			
			update_inputs();
			analysis();
		}

		/// <summary>
		/// Changing the result page re-enables saving, so the same analysis can also be written in
		/// another page's format.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
		
				SaveResultbutton.Enabled = true;
		}

		/// <summary>
		/// A new channel selection is turned into its bit mask by update_inputs before the analysis
		/// re-runs.
		/// </summary>
		private void PSTHChannelComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			update_inputs();
			analysis();
		}

		/// <summary>
		/// Unlike the menu export, no default name is set, so the dialog keeps whatever name it
		/// held last.
		/// </summary>
		private void SavePictureMenu_Click(object sender, EventArgs e)
		{
			saveFileDialog1.Filter = "Bitmap files (*.PNG)|*.PNG";
			
			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				PSTHpictureBox.Image.Save(saveFileDialog1.FileName);	
			}
		}

		private void SpinalnumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			// A start point past the recording is reset to 0. That assignment re-raises this
			// handler with the corrected value.
			if(SpinalStimulationStartPointnumericUpDown.Value > PSTHControl1.FileBuffer.RecoringTime)
				SpinalStimulationStartPointnumericUpDown.Value = 0;

			// Stored on PSTHControl1. analysis also passes the control's value straight to
			// SpinalAnalysis.
			PSTHControl1.SpinalSpontanuse = (int)SpinalStimulationStartPointnumericUpDown.Value ;
			analysis();
		}

		private void PSTHtabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			AnalysisSettingMode();
		}

		private void groupBox3_Enter(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Shared by BinFrom, BinTo, TrialFrom, TrialTo, Span and BinSize. Any of them re-applies
		/// all settings and re-runs the analysis.
		/// </summary>
		private void Inputs_ValueChanged(object sender, EventArgs e)
		{
			update_inputs();
			analysis();
		}

		#region "Windows Form Designer generated code"
		
		/// <summary>
		/// Construction only builds the controls. The file prompt and the first analysis happen in
		/// OpenPSTH_Load, before the form is first shown.
		/// </summary>
		public OpenPSTH()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		
		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		//Required by the Windows Form Designer
		private IContainer components = null;
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NorneTro.OpenPSTH));
            this.RightClickmnu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SavePictureMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyPictureMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ZoomMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAaPictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.checkBox_simple = new System.Windows.Forms.CheckBox();
            this.textBox_scale = new System.Windows.Forms.TextBox();
            this.SpikeChannelCombo = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.ResultFileNametextBox = new System.Windows.Forms.TextBox();
            this.Browsebutton = new System.Windows.Forms.Button();
            this.SaveResultbutton = new System.Windows.Forms.Button();
            this.CommenttextBox = new System.Windows.Forms.TextBox();
            this.BinFromNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.BinToNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.Time0NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Time1NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.Time2NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.GroupStim = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.TrialFromNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.TrialToNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.groupStandard = new System.Windows.Forms.GroupBox();
            this.radioButtonMean2 = new System.Windows.Forms.RadioButton();
            this.radioButtonMean1 = new System.Windows.Forms.RadioButton();
            this.SpanNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.SpinalStimulationStartPointnumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.PSTHtabControl = new System.Windows.Forms.TabControl();
            this.StandardMode = new System.Windows.Forms.TabPage();
            this.MultiEventMode = new System.Windows.Forms.TabPage();
            this.SpinalMode = new System.Windows.Forms.TabPage();
            this.BinSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.PSTH = new System.Windows.Forms.TabPage();
            this.PSTHpictureBox = new System.Windows.Forms.PictureBox();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.RightClickmnu.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BinFromNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BinToNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time0NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time1NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time2NumericUpDown)).BeginInit();
            this.GroupStim.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrialFromNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrialToNumericUpDown)).BeginInit();
            this.groupStandard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SpanNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SpinalStimulationStartPointnumericUpDown)).BeginInit();
            this.PSTHtabControl.SuspendLayout();
            this.StandardMode.SuspendLayout();
            this.MultiEventMode.SuspendLayout();
            this.SpinalMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BinSizeUpDown)).BeginInit();
            this.PSTH.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PSTHpictureBox)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // RightClickmnu
            // 
            this.RightClickmnu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator1,
            this.SavePictureMenu,
            this.CopyPictureMenu,
            this.ZoomMenu,
            this.toolStripSeparator2});
            this.RightClickmnu.Name = "SetBaseLineMenu";
            this.RightClickmnu.Size = new System.Drawing.Size(153, 82);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // SavePictureMenu
            // 
            this.SavePictureMenu.Name = "SavePictureMenu";
            this.SavePictureMenu.Size = new System.Drawing.Size(152, 22);
            this.SavePictureMenu.Text = "Save as Picture";
            this.SavePictureMenu.Click += new System.EventHandler(this.SavePictureMenu_Click);
            // 
            // CopyPictureMenu
            // 
            this.CopyPictureMenu.Name = "CopyPictureMenu";
            this.CopyPictureMenu.Size = new System.Drawing.Size(152, 22);
            this.CopyPictureMenu.Text = "Copy";
            // 
            // ZoomMenu
            // 
            this.ZoomMenu.Name = "ZoomMenu";
            this.ZoomMenu.Size = new System.Drawing.Size(152, 22);
            this.ZoomMenu.Text = "Zoom In";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(993, 24);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveAaPictureToolStripMenuItem,
            this.saveAsTextToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveAaPictureToolStripMenuItem
            // 
            this.saveAaPictureToolStripMenuItem.Name = "saveAaPictureToolStripMenuItem";
            this.saveAaPictureToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.saveAaPictureToolStripMenuItem.Text = "Save As Picture";
            this.saveAaPictureToolStripMenuItem.Click += new System.EventHandler(this.saveAaPictureToolStripMenuItem_Click);
            // 
            // saveAsTextToolStripMenuItem
            // 
            this.saveAsTextToolStripMenuItem.Name = "saveAsTextToolStripMenuItem";
            this.saveAsTextToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.saveAsTextToolStripMenuItem.Text = "Save As Text";
            this.saveAsTextToolStripMenuItem.Click += new System.EventHandler(this.saveAsTextToolStripMenuItem_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(422, 517);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Scale";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(274, 85);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Bin To:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(273, 61);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 13);
            this.label7.TabIndex = 18;
            this.label7.Text = "Bin From:";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.OverwritePrompt = false;
            // 
            // checkBox_simple
            // 
            this.checkBox_simple.AutoSize = true;
            this.checkBox_simple.Location = new System.Drawing.Point(463, 13);
            this.checkBox_simple.Name = "checkBox_simple";
            this.checkBox_simple.Size = new System.Drawing.Size(87, 17);
            this.checkBox_simple.TabIndex = 29;
            this.checkBox_simple.Text = "Show Simple";
            this.checkBox_simple.UseVisualStyleBackColor = true;
            this.checkBox_simple.CheckedChanged += new System.EventHandler(this.checkBox_simple_CheckedChanged);
            // 
            // textBox_scale
            // 
            this.textBox_scale.Location = new System.Drawing.Point(472, 514);
            this.textBox_scale.Name = "textBox_scale";
            this.textBox_scale.Size = new System.Drawing.Size(65, 20);
            this.textBox_scale.TabIndex = 32;
            this.textBox_scale.Text = "1";
            this.textBox_scale.TextChanged += new System.EventHandler(this.textBox_scale_TextChanged);
            // 
            // SpikeChannelCombo
            // 
            this.SpikeChannelCombo.FormattingEnabled = true;
            this.SpikeChannelCombo.Location = new System.Drawing.Point(504, 562);
            this.SpikeChannelCombo.Name = "SpikeChannelCombo";
            this.SpikeChannelCombo.Size = new System.Drawing.Size(50, 21);
            this.SpikeChannelCombo.TabIndex = 35;
            this.SpikeChannelCombo.Text = "1";
            this.SpikeChannelCombo.SelectedIndexChanged += new System.EventHandler(this.PSTHChannelComboBox_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(423, 565);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(79, 13);
            this.label10.TabIndex = 36;
            this.label10.Text = "Spike Channel:";
            // 
            // ResultFileNametextBox
            // 
            this.ResultFileNametextBox.Location = new System.Drawing.Point(58, 13);
            this.ResultFileNametextBox.Name = "ResultFileNametextBox";
            this.ResultFileNametextBox.Size = new System.Drawing.Size(319, 20);
            this.ResultFileNametextBox.TabIndex = 38;
            this.ResultFileNametextBox.TextChanged += new System.EventHandler(this.ResultFileNametextBox_TextChanged);
            // 
            // Browsebutton
            // 
            this.Browsebutton.Location = new System.Drawing.Point(382, 12);
            this.Browsebutton.Name = "Browsebutton";
            this.Browsebutton.Size = new System.Drawing.Size(75, 23);
            this.Browsebutton.TabIndex = 39;
            this.Browsebutton.Text = "Browse";
            this.Browsebutton.UseVisualStyleBackColor = true;
            this.Browsebutton.Click += new System.EventHandler(this.Browsebutton_Click);
            // 
            // SaveResultbutton
            // 
            this.SaveResultbutton.Enabled = false;
            this.SaveResultbutton.Location = new System.Drawing.Point(382, 38);
            this.SaveResultbutton.Name = "SaveResultbutton";
            this.SaveResultbutton.Size = new System.Drawing.Size(75, 23);
            this.SaveResultbutton.TabIndex = 40;
            this.SaveResultbutton.Text = "Save Result";
            this.SaveResultbutton.UseVisualStyleBackColor = true;
            this.SaveResultbutton.Click += new System.EventHandler(this.SaveResultbutton_Click);
            // 
            // CommenttextBox
            // 
            this.CommenttextBox.Location = new System.Drawing.Point(58, 40);
            this.CommenttextBox.Name = "CommenttextBox";
            this.CommenttextBox.Size = new System.Drawing.Size(319, 20);
            this.CommenttextBox.TabIndex = 41;
            // 
            // BinFromNumericUpDown
            // 
            this.BinFromNumericUpDown.Location = new System.Drawing.Point(325, 59);
            this.BinFromNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.BinFromNumericUpDown.Name = "BinFromNumericUpDown";
            this.BinFromNumericUpDown.Size = new System.Drawing.Size(65, 20);
            this.BinFromNumericUpDown.TabIndex = 43;
            this.BinFromNumericUpDown.ValueChanged += new System.EventHandler(this.Inputs_ValueChanged);
            // 
            // BinToNumericUpDown
            // 
            this.BinToNumericUpDown.Location = new System.Drawing.Point(325, 83);
            this.BinToNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.BinToNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BinToNumericUpDown.Name = "BinToNumericUpDown";
            this.BinToNumericUpDown.Size = new System.Drawing.Size(65, 20);
            this.BinToNumericUpDown.TabIndex = 44;
            this.BinToNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BinToNumericUpDown.ValueChanged += new System.EventHandler(this.Inputs_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 41);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(51, 13);
            this.label11.TabIndex = 45;
            this.label11.Text = "Comment";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 13);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 13);
            this.label12.TabIndex = 46;
            this.label12.Text = "Result file";
            // 
            // Time0NumericUpDown
            // 
            this.Time0NumericUpDown.Location = new System.Drawing.Point(107, 22);
            this.Time0NumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.Time0NumericUpDown.Name = "Time0NumericUpDown";
            this.Time0NumericUpDown.Size = new System.Drawing.Size(65, 20);
            this.Time0NumericUpDown.TabIndex = 48;
            this.Time0NumericUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.Time0NumericUpDown.ValueChanged += new System.EventHandler(this.Time0NumericUpDown_ValueChanged);
            // 
            // Time1NumericUpDown
            // 
            this.Time1NumericUpDown.Location = new System.Drawing.Point(107, 46);
            this.Time1NumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.Time1NumericUpDown.Name = "Time1NumericUpDown";
            this.Time1NumericUpDown.Size = new System.Drawing.Size(65, 20);
            this.Time1NumericUpDown.TabIndex = 49;
            this.Time1NumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.Time1NumericUpDown.ValueChanged += new System.EventHandler(this.Time1NumericUpDown_ValueChanged);
            // 
            // Time2NumericUpDown
            // 
            this.Time2NumericUpDown.Location = new System.Drawing.Point(107, 71);
            this.Time2NumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.Time2NumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Time2NumericUpDown.Name = "Time2NumericUpDown";
            this.Time2NumericUpDown.Size = new System.Drawing.Size(65, 20);
            this.Time2NumericUpDown.TabIndex = 50;
            this.Time2NumericUpDown.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.Time2NumericUpDown.ValueChanged += new System.EventHandler(this.Time2NumericUpDown_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 51;
            this.label1.Text = "Analysis Start Point";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 13);
            this.label3.TabIndex = 52;
            this.label3.Text = "Stimulation Duration";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 13);
            this.label4.TabIndex = 53;
            this.label4.Text = "Stimulation Interval";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(171, 24);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(22, 13);
            this.label5.TabIndex = 54;
            this.label5.Text = "Bin";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(171, 49);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(22, 13);
            this.label13.TabIndex = 55;
            this.label13.Text = "Bin";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(172, 74);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(22, 13);
            this.label14.TabIndex = 56;
            this.label14.Text = "Bin";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(539, 538);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(20, 13);
            this.label22.TabIndex = 118;
            this.label22.Text = "ms";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(422, 539);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(45, 13);
            this.label17.TabIndex = 45;
            this.label17.Text = "Bin Size";
            // 
            // GroupStim
            // 
            this.GroupStim.Controls.Add(this.Time2NumericUpDown);
            this.GroupStim.Controls.Add(this.Time1NumericUpDown);
            this.GroupStim.Controls.Add(this.label1);
            this.GroupStim.Controls.Add(this.label3);
            this.GroupStim.Controls.Add(this.Time0NumericUpDown);
            this.GroupStim.Controls.Add(this.label4);
            this.GroupStim.Controls.Add(this.label5);
            this.GroupStim.Controls.Add(this.label14);
            this.GroupStim.Controls.Add(this.label13);
            this.GroupStim.Enabled = false;
            this.GroupStim.Location = new System.Drawing.Point(10, 2);
            this.GroupStim.Name = "GroupStim";
            this.GroupStim.Size = new System.Drawing.Size(257, 98);
            this.GroupStim.TabIndex = 58;
            this.GroupStim.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.CommenttextBox);
            this.groupBox3.Controls.Add(this.checkBox_simple);
            this.groupBox3.Controls.Add(this.Browsebutton);
            this.groupBox3.Controls.Add(this.SaveResultbutton);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.ResultFileNametextBox);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Location = new System.Drawing.Point(6, 633);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(553, 64);
            this.groupBox3.TabIndex = 59;
            this.groupBox3.TabStop = false;
            this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
            // 
            // TrialFromNumericUpDown
            // 
            this.TrialFromNumericUpDown.Cursor = System.Windows.Forms.Cursors.Default;
            this.TrialFromNumericUpDown.Location = new System.Drawing.Point(327, 8);
            this.TrialFromNumericUpDown.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.TrialFromNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TrialFromNumericUpDown.Name = "TrialFromNumericUpDown";
            this.TrialFromNumericUpDown.Size = new System.Drawing.Size(44, 20);
            this.TrialFromNumericUpDown.TabIndex = 108;
            this.TrialFromNumericUpDown.Tag = "";
            this.TrialFromNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TrialFromNumericUpDown.ValueChanged += new System.EventHandler(this.Inputs_ValueChanged);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(270, 11);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 18);
            this.label16.TabIndex = 107;
            this.label16.Text = "Trial From";
            // 
            // TrialToNumericUpDown
            // 
            this.TrialToNumericUpDown.Cursor = System.Windows.Forms.Cursors.Default;
            this.TrialToNumericUpDown.Location = new System.Drawing.Point(327, 35);
            this.TrialToNumericUpDown.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.TrialToNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TrialToNumericUpDown.Name = "TrialToNumericUpDown";
            this.TrialToNumericUpDown.Size = new System.Drawing.Size(44, 20);
            this.TrialToNumericUpDown.TabIndex = 109;
            this.TrialToNumericUpDown.Tag = "";
            this.TrialToNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TrialToNumericUpDown.ValueChanged += new System.EventHandler(this.Inputs_ValueChanged);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(273, 38);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(63, 16);
            this.label15.TabIndex = 110;
            this.label15.Text = "Trial To";
            // 
            // groupStandard
            // 
            this.groupStandard.Controls.Add(this.radioButtonMean2);
            this.groupStandard.Controls.Add(this.radioButtonMean1);
            this.groupStandard.Controls.Add(this.SpanNumericUpDown);
            this.groupStandard.Controls.Add(this.label19);
            this.groupStandard.Controls.Add(this.label20);
            this.groupStandard.Location = new System.Drawing.Point(11, 12);
            this.groupStandard.Name = "groupStandard";
            this.groupStandard.Size = new System.Drawing.Size(251, 81);
            this.groupStandard.TabIndex = 113;
            this.groupStandard.TabStop = false;
            this.groupStandard.Tag = "";
            this.groupStandard.Text = "Latency Analysis";
            // 
            // radioButtonMean2
            // 
            this.radioButtonMean2.AutoSize = true;
            this.radioButtonMean2.Location = new System.Drawing.Point(139, 50);
            this.radioButtonMean2.Name = "radioButtonMean2";
            this.radioButtonMean2.Size = new System.Drawing.Size(91, 17);
            this.radioButtonMean2.TabIndex = 48;
            this.radioButtonMean2.Text = "< Mean - 2SD";
            this.radioButtonMean2.UseVisualStyleBackColor = true;
            this.radioButtonMean2.CheckedChanged += new System.EventHandler(this.radioButtonMean2_CheckedChanged);
            // 
            // radioButtonMean1
            // 
            this.radioButtonMean1.AutoSize = true;
            this.radioButtonMean1.Checked = true;
            this.radioButtonMean1.Location = new System.Drawing.Point(139, 28);
            this.radioButtonMean1.Name = "radioButtonMean1";
            this.radioButtonMean1.Size = new System.Drawing.Size(94, 17);
            this.radioButtonMean1.TabIndex = 47;
            this.radioButtonMean1.TabStop = true;
            this.radioButtonMean1.Text = "> Mean + 2SD";
            this.radioButtonMean1.UseVisualStyleBackColor = true;
            this.radioButtonMean1.CheckedChanged += new System.EventHandler(this.radioButtonMean1_CheckedChanged);
            // 
            // SpanNumericUpDown
            // 
            this.SpanNumericUpDown.Location = new System.Drawing.Point(14, 46);
            this.SpanNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.SpanNumericUpDown.Name = "SpanNumericUpDown";
            this.SpanNumericUpDown.Size = new System.Drawing.Size(78, 20);
            this.SpanNumericUpDown.TabIndex = 46;
            this.SpanNumericUpDown.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.SpanNumericUpDown.ValueChanged += new System.EventHandler(this.Inputs_ValueChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(13, 28);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(107, 13);
            this.label19.TabIndex = 44;
            this.label19.Text = "Spontaneous Activity";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(98, 48);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(22, 13);
            this.label20.TabIndex = 45;
            this.label20.Text = "Bin";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(209, 31);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(20, 13);
            this.label21.TabIndex = 117;
            this.label21.Text = "ms";
            // 
            // SpinalStimulationStartPointnumericUpDown
            // 
            this.SpinalStimulationStartPointnumericUpDown.Location = new System.Drawing.Point(125, 29);
            this.SpinalStimulationStartPointnumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.SpinalStimulationStartPointnumericUpDown.Name = "SpinalStimulationStartPointnumericUpDown";
            this.SpinalStimulationStartPointnumericUpDown.Size = new System.Drawing.Size(80, 20);
            this.SpinalStimulationStartPointnumericUpDown.TabIndex = 115;
            this.SpinalStimulationStartPointnumericUpDown.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.SpinalStimulationStartPointnumericUpDown.ValueChanged += new System.EventHandler(this.SpinalnumericUpDown_ValueChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 31);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(110, 13);
            this.label18.TabIndex = 116;
            this.label18.Text = "Stimulation Start Point";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.ForeColor = System.Drawing.Color.Black;
            this.textBox1.Location = new System.Drawing.Point(565, 506);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.ShortcutsEnabled = false;
            this.textBox1.Size = new System.Drawing.Size(420, 198);
            this.textBox1.TabIndex = 62;
            // 
            // PSTHtabControl
            // 
            this.PSTHtabControl.Controls.Add(this.StandardMode);
            this.PSTHtabControl.Controls.Add(this.MultiEventMode);
            this.PSTHtabControl.Controls.Add(this.SpinalMode);
            this.PSTHtabControl.Location = new System.Drawing.Point(12, 499);
            this.PSTHtabControl.Name = "PSTHtabControl";
            this.PSTHtabControl.SelectedIndex = 0;
            this.PSTHtabControl.Size = new System.Drawing.Size(404, 144);
            this.PSTHtabControl.TabIndex = 4;
            this.PSTHtabControl.SelectedIndexChanged += new System.EventHandler(this.PSTHtabControl_SelectedIndexChanged);
            // 
            // StandardMode
            // 
            this.StandardMode.BackColor = System.Drawing.SystemColors.Control;
            this.StandardMode.Controls.Add(this.TrialFromNumericUpDown);
            this.StandardMode.Controls.Add(this.BinFromNumericUpDown);
            this.StandardMode.Controls.Add(this.label16);
            this.StandardMode.Controls.Add(this.TrialToNumericUpDown);
            this.StandardMode.Controls.Add(this.label15);
            this.StandardMode.Controls.Add(this.groupStandard);
            this.StandardMode.Controls.Add(this.BinToNumericUpDown);
            this.StandardMode.Controls.Add(this.label7);
            this.StandardMode.Controls.Add(this.label6);
            this.StandardMode.Location = new System.Drawing.Point(4, 22);
            this.StandardMode.Name = "StandardMode";
            this.StandardMode.Padding = new System.Windows.Forms.Padding(3);
            this.StandardMode.Size = new System.Drawing.Size(396, 118);
            this.StandardMode.TabIndex = 0;
            this.StandardMode.Text = "Standard Mode";
            // 
            // MultiEventMode
            // 
            this.MultiEventMode.BackColor = System.Drawing.SystemColors.Control;
            this.MultiEventMode.Controls.Add(this.GroupStim);
            this.MultiEventMode.Location = new System.Drawing.Point(4, 22);
            this.MultiEventMode.Name = "MultiEventMode";
            this.MultiEventMode.Padding = new System.Windows.Forms.Padding(3);
            this.MultiEventMode.Size = new System.Drawing.Size(396, 118);
            this.MultiEventMode.TabIndex = 1;
            this.MultiEventMode.Text = "Multi Event Mode";
            // 
            // SpinalMode
            // 
            this.SpinalMode.BackColor = System.Drawing.SystemColors.Control;
            this.SpinalMode.Controls.Add(this.label21);
            this.SpinalMode.Controls.Add(this.SpinalStimulationStartPointnumericUpDown);
            this.SpinalMode.Controls.Add(this.label18);
            this.SpinalMode.Location = new System.Drawing.Point(4, 22);
            this.SpinalMode.Name = "SpinalMode";
            this.SpinalMode.Size = new System.Drawing.Size(396, 118);
            this.SpinalMode.TabIndex = 2;
            this.SpinalMode.Text = "Spinal Mode";
            // 
            // BinSizeUpDown
            // 
            this.BinSizeUpDown.Location = new System.Drawing.Point(468, 538);
            this.BinSizeUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.BinSizeUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BinSizeUpDown.Name = "BinSizeUpDown";
            this.BinSizeUpDown.Size = new System.Drawing.Size(65, 20);
            this.BinSizeUpDown.TabIndex = 119;
            this.BinSizeUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.BinSizeUpDown.ValueChanged += new System.EventHandler(this.Inputs_ValueChanged);
            // 
            // PSTH
            // 
            this.PSTH.BackColor = System.Drawing.SystemColors.Control;
            this.PSTH.Controls.Add(this.hScrollBar1);
            this.PSTH.Controls.Add(this.PSTHpictureBox);
            this.PSTH.Location = new System.Drawing.Point(4, 22);
            this.PSTH.Name = "PSTH";
            this.PSTH.Padding = new System.Windows.Forms.Padding(3);
            this.PSTH.Size = new System.Drawing.Size(969, 440);
            this.PSTH.TabIndex = 1;
            this.PSTH.Text = "PSTH Analysis";
            // 
            // PSTHpictureBox
            // 
            this.PSTHpictureBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PSTHpictureBox.ContextMenuStrip = this.RightClickmnu;
            this.PSTHpictureBox.Location = new System.Drawing.Point(3, 5);
            this.PSTHpictureBox.Name = "PSTHpictureBox";
            this.PSTHpictureBox.Size = new System.Drawing.Size(960, 405);
            this.PSTHpictureBox.TabIndex = 0;
            this.PSTHpictureBox.TabStop = false;
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Location = new System.Drawing.Point(3, 417);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(961, 20);
            this.hScrollBar1.TabIndex = 2;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            this.hScrollBar1.MouseCaptureChanged += new System.EventHandler(this.hScrollBar1_MouseCaptureChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.PSTH);
            this.tabControl1.Location = new System.Drawing.Point(12, 27);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(977, 466);
            this.tabControl1.TabIndex = 115;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // OpenPSTH
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(993, 707);
            this.Controls.Add(this.BinSizeUpDown);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.SpikeChannelCombo);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.textBox_scale);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.PSTHtabControl);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "OpenPSTH";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BrimeLix SingleUnit Analysis";
            this.Load += new System.EventHandler(this.OpenPSTH_Load);
            this.RightClickmnu.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BinFromNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BinToNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time0NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time1NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Time2NumericUpDown)).EndInit();
            this.GroupStim.ResumeLayout(false);
            this.GroupStim.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrialFromNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TrialToNumericUpDown)).EndInit();
            this.groupStandard.ResumeLayout(false);
            this.groupStandard.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SpanNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SpinalStimulationStartPointnumericUpDown)).EndInit();
            this.PSTHtabControl.ResumeLayout(false);
            this.StandardMode.ResumeLayout(false);
            this.StandardMode.PerformLayout();
            this.MultiEventMode.ResumeLayout(false);
            this.SpinalMode.ResumeLayout(false);
            this.SpinalMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BinSizeUpDown)).EndInit();
            this.PSTH.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PSTHpictureBox)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		
		}
		
		#endregion
	}
	
}

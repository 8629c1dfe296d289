/*
 * Converts dBASE (.dbf) tables and shapefile (.shp with .shx) layers into '#'-separated text
 * files, then filters them by sheet code. convertF empties a Temp folder and passes each input
 * file, by the AREA, LINE, POINT or TEXT keyword in its path, to convert_dbf1 and convert_shp1,
 * which write <layer>_dbf.txtx and <layer>_shp.txtx. splitFiles offers the sheet codes found in
 * the QU_5000 table of a SQL Server Compact database. splitFiles1 then copies into <layer>_dbf.txt
 * and <layer>_shp.txt only the shapes whose attribute line contains the chosen code. Both txtx
 * files of a layer must list shapes in the same order, because splitFiles1 reads them in step.
 * Every method derives the Temp folder from FormIniz.quadroUnione5000 the same way.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Globalization;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Data.SqlServerCe;

namespace TorbeVia
{
	/// <summary>
	/// Dbf, Shp e Shx structure and methods
	/// </summary>
#pragma warning disable 0169, 0219

	public class convert
	{

		#region Shape library view
		
		/// <summary>
		/// Static field-descriptor storage shared by every convertDbf_txt call and overwritten per
		/// file; the header may declare at most 20 fields, and only the first entry's name changes
		/// the output.
		/// </summary>
		static Fieldt[] vecT =new Fieldt[20] ;	

		/// <summary>
		/// One dBASE field descriptor: the name up to the first zero byte of its 11-byte slot, the
		/// type character, the length and the decimal count.
		/// </summary>
		private struct Fieldt
		{
			public string name;
			public char type;
			public int length;
			public int dec;	
			
		}
		
		// SHPT_ Values for nSHPType field are defined as follows
		private const   int SHPT_NULL        =0  ;
		private const   int SHPT_POINT       =1;
		private const   int SHPT_ARC         =3;
		private const   int SHPT_POLYGON     =5;
		private const   int SHPT_MULTIPOINT  =8;
		private const   int SHPT_POINTZ      =11;
		/// <summary>
		/// Only ARCZ, POLYGONZ and MULTIPOINTZ records get their vertices written by
		/// convertShp_txt; the other codes only pass the header type check.
		/// </summary>
		private const   int SHPT_ARCZ        =13;
		private const   int SHPT_POLYGONZ    =15;
		private const   int SHPT_MULTIPOINTZ =18;
		private const   int SHPT_POINTM      =21;
		private const   int SHPT_ARCM        =23;
		private const   int SHPT_POLYGONM    =25;
		private const   int SHPT_MULTIPOINTM =28;
		private const   int SHPT_MULTIPATCH  =31;
		
		
		/// <summary>
		/// </summary>
		public convert()
		{			
		}

				
		/// <summary>
		/// convertF
		/// </summary>		
		/// <returns>#</returns> 
		//------------------------------------------------------------
		public int  convertF( string newpath)
		//------------------------------------------------------------
		{
		
			string directory =FormIniz.quadroUnione5000;
			int index;
			// The Temp folder sits beside the parent folder of quadroUnione5000. The search starts
			// one character before the last separator, so that path must end with a separator.
			// Example: "C:\a\b\" gives "C:\a\Temp\".
			index =directory.LastIndexOf(Path.DirectorySeparatorChar);
            --index;
            index = directory.LastIndexOf(Path.DirectorySeparatorChar, index);
            ++index;
            string direct = directory.Substring(0, index) + @"Temp\";

			// An existing Temp folder is emptied, so txtx files from an earlier run never mix with
			// this one; each entry is removed with File.Delete.
			if(! Directory.Exists(direct))
			{
				Directory.CreateDirectory(direct);
			}
			else
			{
				string	[]oldEntries = Directory.GetFileSystemEntries(direct,"*.*");
				foreach ( string fileName in oldEntries )
				{
					File.Delete(fileName);
				}
			}
			
			// Files are chosen by a case-sensitive substring of the full path. A path holding
			// several keywords, such as LINE and TEXT, is converted once per keyword, and one with
			// none is ignored. Files with the same keyword write the same output name, so the last
			// one processed wins.
			string []filesEntries = Directory.GetFileSystemEntries(newpath,"*.dbf");
			foreach( string  fileName in filesEntries)
			{
				if(fileName.Contains("AREA"))convert_dbf1( fileName,"area");
				if(fileName.Contains("LINE"))convert_dbf1( fileName,"line");
				if(fileName.Contains("POINT"))convert_dbf1( fileName,"point");
				if(fileName.Contains("TEXT"))convert_dbf1( fileName,"text");
				
			}
			
			// Shapefiles are converted after all tables; convert_shp1 finds the .shx by swapping
			// the extension.
			filesEntries = Directory.GetFileSystemEntries(newpath,"*.shp");
			foreach( string  fileName in filesEntries)
			{
				if(fileName.Contains("AREA"))convert_shp1( fileName,"area");
				if(fileName.Contains("LINE"))convert_shp1( fileName,"line");
				if(fileName.Contains("POINT"))convert_shp1( fileName,"point");
				if(fileName.Contains("TEXT"))convert_shp1( fileName,"text");
				
			}
			// Always returns 0; converter errors are shown in message boxes and are not passed
			// back through this value.
			return 0;		
		}
		/// <summary>
		/// convert_dbf1
		/// </summary>		
		//------------------------------------------------------------
		public void  convert_dbf1(string fileName, string target)
		//------------------------------------------------------------
		{
			int index;
			// The extension is replaced by .dbf, so the name must contain a dot; for example,
			// "X:\in\AREA.DBF" is opened as "X:\in\AREA.dbf".
			index=fileName.LastIndexOf('.');
			string file_r=fileName.Substring(0,index)+".dbf";
			string directory =FormIniz.quadroUnione5000;
            index = directory.LastIndexOf(Path.DirectorySeparatorChar);
            --index;
            index = directory.LastIndexOf(Path.DirectorySeparatorChar, index);

            ++index;
            string direct = directory.Substring(0, index) + @"Temp\";

            // Output is Temp\<target>_dbf.txtx, for example Temp\line_dbf.txtx, the name
            // splitFiles1 reads back.
            string file_w =direct+target +"_dbf.txtx";
			
			// A non-zero code, 1 when the output name holds no layer keyword, is shown to the user
			// and not passed on.
			int ret=convertDbf_txt(file_r,file_w);
			if(ret!=0)MessageBox.Show("errore:  convertDbf_txt  "+ret.ToString());
			
			return;
		}
		/// <summary>
		/// convertDbf_txt
		/// </summary>		
		//------------------------------------------------------------
		private int  convertDbf_txt(string file_r, string file_w)
		//------------------------------------------------------------
		{
			// tipo selects a fixed record layout: 1 area, 2 line, 3 point, 4 text, and 5 for an
			// area whose first field is ID. The checks run over the whole output path, folder
			// included, and a later match overrides an earlier one.
			int tipo=0;
			if(file_w.Contains("area"))tipo=1;
			if(file_w.Contains("line"))tipo=2;
			if(file_w.Contains("point"))tipo=3;
			if(file_w.Contains("text"))tipo=4;
			
			
			// Returning here, before any file is opened, leaves an existing output untouched.
			if(tipo==0) return 1;
			
			
			if(File.Exists( file_w ))
            {
                File.Delete( file_w );
            }
            // One en-US format object serves every numeric field of the file.
            NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			// The writer truncates file_w before file_r is checked, so a missing input still
			// leaves an empty output file.
			StreamWriter sw = new StreamWriter( file_w  );
			if(File.Exists( file_r )) 
			{
				using ( BinaryReader binReader = new BinaryReader( File.Open( file_r,FileMode.Open  ) ) )
				{
					
					// dBASE header: a version byte, three date bytes, then the record count,
					// header length and record length in little-endian, then 20 reserved bytes.
					byte a=binReader.ReadByte();
					byte []b=binReader.ReadBytes(3);
					int records=binReader.ReadInt32();
                    // The first output line holds the record count; splitFiles1 skips it and
                    // writes its own count.
                    string text = "numero records: ";
                    text = text + records.ToString() + "\n";
                    sw.Write(text);

                    Int16 numBytes = binReader.ReadInt16();

					int record_len=binReader.ReadInt16();

					binReader.ReadBytes(20);
					
					// The header is 32 bytes, plus 32 per field, plus the 0x0D terminator; a
					// 353-byte header gives (353-33)/32 = 10 fields.
					int num_field_declaration=(numBytes -33)/32;
					for (int i=0;i<num_field_declaration;++i)
					{
						// The field name is the 11-byte slot up to its first zero byte; a name
						// filling all 11 bytes is kept whole.
						b=binReader.ReadBytes(11);
						int stop;
						for(stop=0;stop<11;stop++)
						{
							if( b[stop]==0)	break;
						}
						byte []temp=new byte[stop];
						System.Buffer.BlockCopy(b,0,temp,0,stop);
						text=System.Text.Encoding.UTF7.GetString(temp);
						vecT[i].name=string.Copy(text);
						// entry AREA
						if(tipo==1 && i==0 && string.Compare(vecT[i].name,"ID")==0)
						{
							// An area table whose first field is named exactly ID switches to
							// layout 5, which uses the line layout's offsets instead of layout
							// 1's.
							tipo=5;
						}
						// The rest of the 32-byte descriptor is the type, 4 skipped bytes, the
						// length, the decimal count and 14 skipped bytes; with the 11 name bytes
						// these make 32.
						a=binReader.ReadByte();
						vecT[i].type=(char) a;
						binReader.ReadInt32();
						a=binReader.ReadByte();
						vecT[i].length=a;
						a=binReader.ReadByte();
						vecT[i].dec=a;
						binReader.ReadBytes(14);
						
					}
					binReader.ReadBytes(1);// byte 0x0D
					// Each record is a flag byte followed by record_len-1 data bytes; the flag is
					// skipped, so every record produces an output line.
					for (int record=0;record<records;++record)
					{
						string retval=string.Empty;
						string text1=string.Empty;
						a=binReader.ReadByte();
						// buf starts at the first field, so the offsets below count from there;
						// record_len must reach past the last hard-coded offset the layout reads.
						byte[] buf = binReader.ReadBytes(record_len-1);
						// init is the running offset into buf. Each branch copies its field and
						// then advances init by the width the layout assumes, not by the length
						// stored in vecT.
						int init=0;
						int stop,stp1;
						
						// Each field index is matched against the fixed layout of the current
						// tipo; an index with no branch adds nothing and leaves init unchanged,
						// and each field is appended with a trailing '#'.
						for (int index=0;index<num_field_declaration;index++)
						{
							// Layout 1 offsets are 0, 255, 510, 765, 1020, 1275, 1530, 1785, 1809
							// and 1833; every field takes a 255-byte slot except the two 24-byte
							// numbers.
							if(tipo==1)
							{
								if(index==0)
								{
									init=0;
									stop=10;
									// Exactly 10 bytes are copied, so any padding inside them
									// stays in the text.
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text;
									retval+="#";
									init+=255;
									continue;
								}
								if(index==1)
								{
									// A fixed 80 bytes are copied from the field start, wherever
									// the scan stops.
									for(stop=0;stop<255;stop++)
									{
										if( buf[stop+init]==0)	break;
									}
									stop=80;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=255;
									continue;
								}
								if(index==2)
								{
									// Text runs up to the first zero byte, capped at 20: a zero at
									// position 7 gives 7 bytes, and no zero in the first 20 gives
									// 20.
									for(stp1=0;stp1<255;stp1++)
									{
										if( buf[stp1+init]==0)	break;
									}
									stop=20;
									if(stp1<stop) stop=stp1;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=255;
									continue;
									}
								// Fields 3 and 4 are not output but still advance init by 255
								// each.
								if(index==3) 
								{init+=255;continue;}
								if(index==4) 
								{init+=255;continue;}
								if(index==5||index==6)
								{
									{
										// 8-byte text fields, each in a 255-byte slot.
										stop=8;
										byte []temp=new byte[stop];
										System.Buffer.BlockCopy(buf,init,temp,0,stop);
										text=System.Text.Encoding.UTF7.GetString(temp);
										retval+=text+"#";
										init+=255;
										continue;
										}
								}
								if(index==7||index==8)
								{
									{
										stop=24;
										byte []temp=new byte[stop];
										System.Buffer.BlockCopy(buf,init,temp,0,stop);
										// Numbers are parsed and printed with en-US formatting so
										// the decimal point does not depend on the machine's
										// culture, a blank field as 0. They are then right-aligned
										// to 10 characters.
										float fval= float.Parse(System.Text.Encoding.UTF7.GetString(temp).Trim().PadLeft(1,'0'),nfi);
                                        // F2 rounds to two decimals: 1234.567 becomes "1234.57"
                                        // and is then padded to "   1234.57". A result of 10 or
                                        // more characters is kept as is.
                                        text = fval.ToString("F2", nfi);
                                        if (text.Length < 10)
                                        {
                                            text=text.PadLeft(10,' ');
                                        }
										retval+=text+"#";
										// Numeric fields occupy 24 bytes, so init moves 24 rather
										// than 255.
										init+=24;
										continue;
										}
								}
								// Field 9 is read at the current init, 1833 after the fields
								// above, and placed at the front of the line without advancing
								// init; the line starts field9#field0#.
								if(index==9)
								{
                                    {
                                        stop = 10;
                                        byte[] temp = new byte[stop];
                                        System.Buffer.BlockCopy(buf, init, temp, 0, stop);
                                        text = System.Text.Encoding.UTF7.GetString(temp);
                                        retval = text +"#" + retval;
                                        continue;
                                    }
								}

							}
							// Layout 2, also used by layout 5, has offsets 0, 10, 265, 520, 775,
							// 1030, 1285, 1540, 1795 and 1819: two 10-byte fields back to back,
							// then 255-byte slots, then two 24-byte numbers.
							if(tipo==2)
							{
								if(index==0)
								{
									init=0;
									stop=10;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									string stemp=System.Text.Encoding.UTF7.GetString(temp);
									retval+=stemp+"#";
									init+=10;
									continue;
								}
								if(index==1)
								{
									// Field 1 starts at 10 and is followed by a 255-byte advance,
									// so field 2 starts at 265.
									stop=10;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									string stemp=System.Text.Encoding.UTF7.GetString(temp);
									retval+=stemp+"#";
									init+=255;
									continue;
								}
								if(index==2)
								{
									for(stop=0;stop<255;stop++)
									{
										if( buf[stop+init]==0)	break;
									}
									stop=80;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=255;
									continue;
								}
								if(index==3)
								{
									for(stp1=0;stp1<255;stp1++)
									{
										if( buf[stp1+init]==0)	break;
									}
									stop=20;
									if(stp1<stop) stop=stp1;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=255;
									continue;
								}
								// Fields 4 and 5 are not output; they move init to 1285.
								if(index==4||index==5) 
								{init+=255;continue;}
								if(index==6||index==7) 
								{
									stop=8;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=255;
									continue;
									}
								if(index==8||index==9)
								{
									{
										// The two numeric fields sit at 1795 and 1819.
										stop=24;
										byte []temp=new byte[stop];
										System.Buffer.BlockCopy(buf,init,temp,0,stop);
										float fval= float.Parse(System.Text.Encoding.UTF7.GetString(temp).Trim().PadLeft(1,'0'),nfi);
										text=fval.ToString("F2",nfi);
                                        if (text.Length < 10)
                                        {
                                            text=text.PadLeft(10,' ');
                                        }
										retval+=text+"#";
										init+=24;
										continue;
									}
								}
							}
							// Layout 3 (points) uses layout 2's offsets through field 7, then four
							// numeric fields at 1795, 1819, 1843 and 1867.
							if(tipo==3)
							{
								if(index==0)
								{
									init=0;
									stop=10;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									string stemp=System.Text.Encoding.UTF7.GetString(temp);
									// Only the point layout writes a space before the first '#'.
									retval+=stemp+" #";
									init+=10;
									continue;
								}
								if(index==1)
								{
									stop=10;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									string stemp=System.Text.Encoding.UTF7.GetString(temp);
									retval+=stemp+"#";
									init+=255;
									continue;
								}
								if(index==2)
								{
									for(stop=0;stop<255;stop++)
									{
										if( buf[stop+init]==0)	break;
									}
									stop=80;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=255;
									continue;
									}
								if(index==3)
								{
									for(stp1=0;stp1<255;stp1++)
									{
										if( buf[stp1+init]==0)	break;
									}
									stop=20;
									if(stp1<stop) stop=stp1;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=255;
									continue;
								}
								if(index==4||index==5) 
								{init+=255;continue;}
								if(index==6||index==7) 
								{
									{
										stop=8;
										byte []temp=new byte[stop];
										System.Buffer.BlockCopy(buf,init,temp,0,stop);
										text=System.Text.Encoding.UTF7.GetString(temp);
										retval+=text+"#";
										init+=255;
										continue;
										}
								}
								
								if(index==8||index==9||index==10||index==11) 
								{
									stop=24;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									// A field holding only spaces becomes "0.00" without parsing.
									// Any other content goes to float.Parse untrimmed, and its
									// default style accepts surrounding spaces.
									int t;
									for(t=0;t<stop;++t)
									{
										if(temp[t]!=0x20) break;
									}
									if(t<stop)
									{
										float fval= float.Parse(System.Text.Encoding.UTF7.GetString(temp),nfi);
										text=fval.ToString("F2",nfi);
									}
									else {text ="0.00";}
                                    if (text.Length < 10)
                                    {
                                        text = text.PadLeft(10, ' ');
                                    }
									retval+=text+"#";
									init+=24;
									continue;
									}
								}
							// Layout 4 (text) uses layout 2's offsets through field 7, then a
							// 50-byte field at 1795, numbers at 2050 and 2074, two 5-byte fields
							// at 2098 and 2103, and a number at 2108.
							if(tipo==4)
							{
								if(index==0)
								{
									init=0;
									stop=10;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									string stemp=System.Text.Encoding.UTF7.GetString(temp);
									retval+=stemp+"#";
									init+=10;
									continue;
								}
								if(index==1)
								{
									stop=10;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									string stemp=System.Text.Encoding.UTF7.GetString(temp);
									retval+=stemp+"#";
									init+=255;
									continue;
								}
								if(index==2)
								{
									for(stop=0;stop<255;stop++)
									{
										if( buf[stop+init]==0)	break;
									}
									stop=80;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=255;
									continue;
								}
								if(index==3)
								{
									for(stp1=0;stp1<255;stp1++)
									{
										if( buf[stp1+init]==0)	break;
									}
									stop=20;
									if(stp1<stop) stop=stp1;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=255;
									continue;
								}
								if(index==4||index==5) 
								{init+=255;continue;}
								if(index==6||index==7) 
								{
									{
										stop=8;
										byte []temp=new byte[stop];
										System.Buffer.BlockCopy(buf,init,temp,0,stop);
										text=System.Text.Encoding.UTF7.GetString(temp);
										retval+=text+"#";
										init+=255;
										continue;
										}
								}
								if(index==8)
								{
									{
										// Field 8 copies 50 bytes but advances init by a full
										// 255-byte slot.
										stop=50;
										byte []temp=new byte[stop];
										System.Buffer.BlockCopy(buf,init,temp,0,stop);
										text=System.Text.Encoding.UTF7.GetString(temp);
										retval+=text+"#";
										init+=255;
										continue;
									}
								}
								if(index==9||index==10)
								{
									stop=24;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									int t;
									for(t=0;t<stop;++t)
									{
										if(temp[t]!=0x20) break;
									}
									if(t<stop)
									{
										float fval= float.Parse(System.Text.Encoding.UTF7.GetString(temp),nfi);
										text=fval.ToString("F2",nfi);
									}
									else {text ="0.00";}
									if(text.Length<10)
									{
										text=text.PadLeft(10,' ');
									}
									retval+=text+"#";
									init+=24;
									continue;
									}
								if(index==11||index==12)
								{
									// Two 5-byte text fields packed back to back.
									stop=5;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=5;
									continue;
								}
								if(index==13)
								{
									stop=24;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									int t;
									for(t=0;t<stop;++t)
									{
										if(temp[t]!=0x20) break;
									}
									if(t<stop)
									{
										float fval= float.Parse(System.Text.Encoding.UTF7.GetString(temp),nfi);
										// The last number keeps three decimals: 12.3456 gives "
										// 12.346", and an all-space field gives "0.000" padded to
										// 10 characters.
										text=fval.ToString("F3",nfi);
									}
									else {text ="0.000";}
									if(text.Length<10)
									{
										text=text.PadLeft(10,' ');
									}
									retval+=text+"#";
									init+=24;
									continue;
									}
							}
							// Layout 5 (an area starting with ID) reads and writes fields 0 to 9
							// exactly like the line layout.
							if(tipo==5)			// AREE
							{
								if(index==0)
								{
									stop=10;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval=text;
									retval+="#";
									init+=10;
									continue;
								}
								if(index==1)
								{
									stop=10;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text1=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text1+"#";
									init+=255;
									continue;
								}
								if(index==2)
								{
									for(stop=0;stop<255;stop++)
									{
										if( buf[stop+init]==0)	break;
									}
									stop=80;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=255;
									continue;
								}
								if(index==3)
								{
									for(stp1=0;stp1<255;stp1++)
									{
										if( buf[stp1+init]==0)	break;
									}
									stop=20;
									if(stp1<stop) stop=stp1;
									byte []temp=new byte[stop];
									System.Buffer.BlockCopy(buf,init,temp,0,stop);
									text=System.Text.Encoding.UTF7.GetString(temp);
									retval+=text+"#";
									init+=255;
									continue;
								}
								if(index==4) 
								{init+=255;continue;}
								if(index==5) 
								{init+=255;continue;}
								if(index==6||index==7) 
								{
									{
										stop=8;
										byte []temp=new byte[stop];
										System.Buffer.BlockCopy(buf,init,temp,0,stop);
										text=System.Text.Encoding.UTF7.GetString(temp);
										retval+=text+"#";
										init+=255;
										continue;
										}
								}
								if(index==8||index==9)
								{
									{
										stop=24;
										byte []temp=new byte[stop];
										System.Buffer.BlockCopy(buf,init,temp,0,stop);
										float fval= float.Parse(System.Text.Encoding.UTF7.GetString(temp).Trim().PadLeft(1,'0'),nfi);
										text=fval.ToString("F2",nfi);
										if(text.Length<10)
										{
											text=text.PadLeft(10,' ');
										}
										retval+=text+"#";
										init+=24;
										continue;
									}
								}
							}
						}
						// Records end with '\n' alone; StreamReader.ReadLine in splitFiles1
						// accepts that as a line end.
						retval+="\n";
						sw.Write( retval );
					}
					binReader.Close();
				}
				sw.Close();
			}
			// Returns 0 also when file_r does not exist; only a path with no layer keyword returns
			// 1.
			return 0;
		
		}
		
		/// <summary>
		/// convert_shp1
		/// </summary>		
		//------------------------------------------------------------
		public void  convert_shp1(string fileName, string target)
		//------------------------------------------------------------
		{
			int index;
			// The .shp and .shx paths are both built from the name without its extension, so the
			// .shx must sit beside the .shp.
			index=fileName.LastIndexOf('.');
			string file=fileName.Substring(0,index);
			string file_r=file+".shp";
			string file_rx=file+".shx";
			string directory =FormIniz.quadroUnione5000;
            index = directory.LastIndexOf(Path.DirectorySeparatorChar);
            --index;
            index = directory.LastIndexOf(Path.DirectorySeparatorChar, index);

            ++index;
            string direct = directory.Substring(0, index) + @"Temp\";
			
            // Output is Temp\<target>_shp.txtx, which splitFiles1 reads in step with the matching
            // _dbf.txtx.
            string file_w = direct + target + "_shp.txtx";
            
            // convertShp_txt returns 1 for a bad file code, 2 for a bad version and 3 for an
            // unknown shape type.
            int ret=convertShp_txt(file_r,file_rx,file_w);
			if(ret!=0)MessageBox.Show("errore:  convertShp_txt  "+ret.ToString());
			return;
		}

		/// <summary>
		/// convertShp_txt
		/// </summary>		
		//------------------------------------------------------------
		private int convertShp_txt(string file_r, string file_rx, string file_w)
		//------------------------------------------------------------
		{
			if(File.Exists( file_w ))
			{
				File.Delete( file_w );
			}
            NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			int num_total_point=0;
			// The first pass reads only the .shx, to total the points for the header line.
			using ( BinaryReader binReader = new BinaryReader( File.Open( file_rx, FileMode.Open ) ) )
			{
				// Header integers before the version are big-endian, so the bytes are reversed
				// before BitConverter reads them on a little-endian machine.
				byte []temp=binReader.ReadBytes(4);
				Array.Reverse(temp);
				int file_code=BitConverter.ToInt32(temp,0);
				if(file_code!=9994)
					return 1;
				// Five unused header integers (20 bytes) come before the file length.
				temp=binReader.ReadBytes(20);
				temp=binReader.ReadBytes(4);
				Array.Reverse(temp);
				int file_len=BitConverter.ToInt32(temp,0);
				// File length counts 16-bit words: 50 for the 100-byte header plus 4 per 8-byte
				// index entry, so a length of 250 gives (250-50)/4 = 50 records.
				int records=(file_len-50)/4;
				int version=binReader.ReadInt32();
				if(version!=1000)
					return 2;
				// These 68 bytes are the shape type and eight bounding doubles, which end the
				// 100-byte header.
				temp=binReader.ReadBytes(68);
				for(int i=0;i<records;i++)
				{
					// Each index entry is an offset, skipped here, then a content length, both
					// big-endian.
					temp=binReader.ReadBytes(4);
					
					temp=binReader.ReadBytes(4);
					Array.Reverse(temp);
					int num_buf=BitConverter.ToInt32(temp, 0);
					
					// Points per record are taken as (length-40)/16, so a length of 200 gives 10;
					// the sum is used only in the header line.
					int num_point=(num_buf-40)/16;

					num_total_point+=num_point;
				}
			}
			// If the .shp is missing, the output file is created but nothing is written to it.
			StreamWriter bufFile = new StreamWriter( file_w );
			if(File.Exists( file_r )) 
			{
				// The second pass reads the .shx again from the start, now keeping the shape type
				// and bounds, and then uses each index entry to seek into the .shp.
				using ( BinaryReader binReader1 = new BinaryReader( File.Open( file_rx, FileMode.Open ) ) )
				{
					byte []temp=binReader1.ReadBytes(4);
					Array.Reverse(temp);
					int file_code1=BitConverter.ToInt32(temp,0);
					if(file_code1!=9994)
						return 1;
					temp=binReader1.ReadBytes(20);///file header
					temp=binReader1.ReadBytes(4);
					Array.Reverse(temp);
					int file_len1=BitConverter.ToInt32(temp,0);
					int records1=(file_len1-50)/4;
					int version1=binReader1.ReadInt32();
					if(version1!=1000)
						return 2;
                    int shapeType = binReader1.ReadInt32();
					double xmin=binReader1.ReadDouble();	
					double ymin=binReader1.ReadDouble();	
					double xmax=binReader1.ReadDouble();	
					double ymax=binReader1.ReadDouble();	
					double zmin=binReader1.ReadDouble();	
					double zmax=binReader1.ReadDouble();	
					double mmin=binReader1.ReadDouble();	
					double mmax=binReader1.ReadDouble();	
					
						string txt=string.Empty;
						txt=SHPTypeName( shapeType );
						// An unknown type code returns 3 before any line is written.
						if(txt.Contains("UnknownShapeType"))
							return 3;
						txt="Shapefile type: ";
						// splitFiles1 splits this line on ':', ',' and '=' and reuses field 1, the
						// type text; for example "Shapefile type: ArcZ  # of Shape: 12; # of
						// Points: 340".
						txt+=SHPTypeName( shapeType )+"  # of Shape: "+records1.ToString()+"; # of Points: "+num_total_point.ToString();
						bufFile.WriteLine( txt );
						txt="File Bounds: ";
						string t;
                        // F0 rounds the bounds to whole units: 1234.6 becomes "1235".
                        t=xmin.ToString("F0", nfi); 
						txt+=t+" , ";
						t=ymin.ToString("F0", nfi); 
						txt+=t+" , ";
						t=xmax.ToString("F0", nfi);; 
						txt+=t+" , ";
						t=ymax.ToString("F0", nfi); 
						txt+=t+"  ";
						bufFile.WriteLine( txt );
					// The .shp is reached only by seeking, so bytes left unread in one record,
					// such as Z and M arrays, do not affect the next record.
					BinaryReader binReader = new BinaryReader( File.Open(file_r, FileMode.Open ) );
					for (int Shp_id=0; Shp_id<records1; Shp_id++ )
					{
						temp=binReader1.ReadBytes(4);
						Array.Reverse(temp);
						// Index offsets count 16-bit words, so 2*offset is the byte position;
						// offset 50 points to byte 100, just after the header.
						int offset=BitConverter.ToInt32(temp,0);
						temp=binReader1.ReadBytes(4);
						Array.Reverse(temp);
						int  num_buf_rec=BitConverter.ToInt32(temp, 0);
						
						temp=new byte[num_buf_rec];
						binReader.BaseStream.Position=2*offset;
						// Record header: a big-endian record number and content length, then the
						// little-endian shape type; only the type is used below.
						temp=binReader.ReadBytes(4);
						Array.Reverse(temp);
						int Shp_id_rec=BitConverter.ToInt32(temp,0);
						temp=binReader.ReadBytes(4);
						Array.Reverse(temp);
						int num_buf=BitConverter.ToInt32(temp, 0);
						
						 // Records of types other than ArcZ, PolygonZ and MultiPointZ write no
						 // lines, though the header line counted them.
						 shapeType=binReader.ReadInt32();
						int kp=44; 
							// ArcZ and PolygonZ give a header line, a bounds line, a part-start
							// line only for two or more parts, and one line per vertex;
							// splitFiles1 depends on exactly this line count.
							if(shapeType==SHPT_ARCZ ||shapeType==SHPT_POLYGONZ)
							{
								xmin=binReader.ReadDouble();	
								ymin=binReader.ReadDouble();	
								xmax=binReader.ReadDouble();	
								ymax=binReader.ReadDouble();	
								int NumParts=binReader.ReadInt32();					// # of Parts (floating point)
								int NumPoints=binReader.ReadInt32();
								// Shape numbers count index entries from 0, not the record number
								// stored in the .shp; splitFiles1 reads the vertex count as split
								// field 3 and the part count as field 5.
								txt="Shape:"+Shp_id.ToString()+", ";
								txt+=SHPTypeName( shapeType );
								txt+="  nVertices="+NumPoints.ToString()+", nParts="+NumParts.ToString();
							
								bufFile.WriteLine( txt );	
								txt=" Bounds: ";
                                t=xmin.ToString("F0", nfi); 
								txt+=t+" , ";
                                t = ymin.ToString("F0", nfi); 
								txt+=t+" , ";
                                t = xmax.ToString("F0", nfi); 
								txt+=t+" , ";
                                t = ymax.ToString("F0", nfi); 
								txt+=t+"  ";
								bufFile.WriteLine( txt );	
								// Part start indices are read for every part but listed only when
								// there are several, as " nParts: 0, 57, ".
								int []lunghezze=new int[NumParts];
								for(int i=0;i<NumParts;i++)
								{
									lunghezze[i]=binReader.ReadInt32();		
									kp+=4;
								}
								if(NumParts>1)
								{
									txt=" nParts: ";
									for(int i=0;i<NumParts;i++)
									{
										txt+=lunghezze[i].ToString();
										txt+=", ";
									}
									bufFile.WriteLine( txt );	
								}
								Point  []ss=new Point[NumPoints];
								for(int i=0;i<NumPoints;i++)
								{
									// Coordinates are cast to int, which drops the fraction toward
									// zero: 1234.9 gives 1234 and -5.7 gives -5.
									ss[i].X=(int)binReader.ReadDouble();				// x   (floating point)
									ss[i].Y=(int)binReader.ReadDouble();				// y   (floating point)
									
									txt="    ";
									txt+=ss[i].X.ToString()+" ,   "+ss[i].Y.ToString()+" ,   ";
									bufFile.WriteLine( txt );	
									kp+=16;
								}
	
							}
						
							
							// MultiPointZ has no parts, so nParts=0 is written and no part-start
							// line follows, which matches the num1>1 test in splitFiles1.
							if(shapeType==SHPT_MULTIPOINTZ)
							{
								xmin=binReader.ReadDouble();	
								ymin=binReader.ReadDouble();	
								xmax=binReader.ReadDouble();	
								ymax=binReader.ReadDouble();	
								int NumPoints=binReader.ReadInt32();
								int NumParts=0;
								txt="Shape:"+Shp_id.ToString()+", ";
								txt+=SHPTypeName( shapeType );
								txt+="  nVertices="+NumPoints.ToString()+", nParts="+NumParts.ToString();
								bufFile.WriteLine( txt );	
								txt=" Bounds: ";
                                t=xmin.ToString("F0", nfi); 
								txt+=t+" , ";
                                t = ymin.ToString("F0", nfi); 
								txt+=t+" , ";
                                t = xmax.ToString("F0", nfi); 
								txt+=t+" , ";
                                t = ymax.ToString("F0", nfi); 
								txt+=t+"  ";
								bufFile.WriteLine( txt );	
								Point  []ss=new Point[NumPoints];
								for(int i=0;i<NumPoints;i++)
								{
									ss[i].X=(int)binReader.ReadDouble();				// x   (floating point)
									ss[i].Y=(int)binReader.ReadDouble();				// y   (floating point)
									txt="    ";
									txt+=ss[i].X.ToString()+" ,   "+ss[i].Y.ToString()+" ,   ";
									bufFile.WriteLine( txt );	
									kp+=16;
								}
							}
						
					} 
				 binReader1.Close();
				 binReader.Close();
				}      
				bufFile.Close();				
			}
			
			return 0;
		}
		/// <summary>
		/// SHPTypeName
		/// </summary>		
		//------------------------------------------------------------
		private string SHPTypeName( int nSHPType )
		//------------------------------------------------------------
		{
			// Any code not listed returns "UnknownShapeType", which convertShp_txt treats as error
			// 3.
			switch( nSHPType )
			{
				case SHPT_NULL: return "NullShape";
				case SHPT_POINT: return "Point";
				case SHPT_ARC: return "Arc";
				case SHPT_POLYGON: return "Polygon";
				case SHPT_MULTIPOINT: return "MultiPoint";
				case SHPT_POINTZ: return "PointZ";
				case SHPT_ARCZ: return "ArcZ";
				case SHPT_POLYGONZ: return "PolygonZ";
				case SHPT_MULTIPOINTZ: return "MultiPointZ";
				case SHPT_POINTM: return "PointM";
				case SHPT_ARCM: return "ArcM";
				case SHPT_POLYGONM: return "PolygonM";
				case SHPT_MULTIPOINTM: return "MultiPointM";
				case SHPT_MULTIPATCH: return "MultiPatch";
			}
			return "UnknownShapeType";
        }
		
		//------------------------------------------------------------
		
		/// <summary>
		/// splitFiles
		/// </summary>		
		//------------------------------------------------------------
		public int splitFiles(string direct)
		//------------------------------------------------------------
		{
			// Candidate sheet codes are the first five characters of FormIniz.nameSect followed by
			// 1 to 4; "12345" yields "123451" to "123454". nameSect needs at least five
			// characters.
			string fo= FormIniz.nameSect.Substring(0,5);
			int ii=1;
			string foglio;
			for(int i=1;i<5;i++)
			{
				string fog=fo+i.ToString();
				// Each code found in the database is stored in ViewQ.Selem from index 0, so noElem
				// ends as the number found, 0 to 4.
				if(true==ExistElement(fog))
				{
					ViewQ.Selem[ii-1]=fog;
					++ii;
				}
			}
			ViewQ.noElem=ii-1;
			// selElem is 0 when the dialog opens; after OK, the entry at selElem is the sheet
			// processed.
			ViewQ.selElem=0;
			
			
			InfoDialog2 f= new InfoDialog2();
			if (f.ShowDialog() != DialogResult.OK) 
			{
				// Cancelling returns 1 without touching any file.
				return 1;
			}
			
				foglio=ViewQ.Selem[ViewQ.selElem];
			
			
			// The result of splitFiles1 is not passed on; any OK ends with 0.
			splitFiles1(foglio);

			

			return 0;
		}
		/// <summary>
		/// ExistElement
		/// </summary>		
		//------------------------------------------------------------
		private bool ExistElement(string elem)
		//------------------------------------------------------------
		{
			bool logic=false;
			// A connection is opened and closed for each lookup, so splitFiles opens up to four.
			using(SqlCeConnection conn = SetCEConnection1())
			{
				conn.Open();			
				using (SqlCeCommand cmd = conn.CreateCommand())
				{
					string query= "select Nome from QU_5000 WHERE foglio = @foglio";
					cmd.CommandText=query;
					cmd.CommandType=CommandType.Text;
					cmd.Parameters.AddWithValue("@foglio", elem);
					try
					{
						// Only whether a row exists is used; the Nome value is not read.
						SqlCeDataReader sdr = cmd.ExecuteResultSet( ResultSetOptions.Scrollable );
						if(sdr.HasRows)
						{
							logic=true;
						}
					}
					catch (SqlCeException ex)
					{
						// A database error is shown to the user, and the sheet then counts as
						// absent.
						MessageBox.Show(ex.Message);
					}
				}
				conn.Close();

			}
			return logic;
		}
		/// <summary>
		/// Configure the connection
		/// </summary>
		//------------------------------------------------------------------
		private SqlCeConnection SetCEConnection1()
		//------------------------------------------------------------------
		{                    
			// The caller owns and disposes the returned connection; FormIniz.quadroUnioneCE is the
			// Data Source.
			return new  SqlCeConnection("Data Source="+FormIniz.quadroUnioneCE+";");
		}
		
		
		
		

		//------------------------------------------------------------
		public int splitFiles1(string element)
		//------------------------------------------------------------
		{
			// The chosen sheet is recorded in ViewQ and FormIniz before any file work.
			string fogl=element;
			ViewQ.selectedElement=fogl;
			FormIniz.nameElement=fogl;
			string directory =FormIniz.quadroUnione5000;
			int index;
			index =directory.LastIndexOf(Path.DirectorySeparatorChar);
            --index;
            index = directory.LastIndexOf(Path.DirectorySeparatorChar, index);

            ++index;
            string direct = directory.Substring(0, index) + @"Temp\";
			// Outputs are written into quadroUnione5000 by plain concatenation, so that path must
			// end with a separator, as the Temp derivation also requires.
			string file_dir=FormIniz.quadroUnione5000;

			NumberFormatInfo nfi = new CultureInfo("en-US", false).NumberFormat;
			// Splitting "Shape:3, ArcZ  nVertices=120, nParts=2" on these gives [3] = 120 and [5]
			// = 2, and " Bounds: 10 , 20 , 30 , 40  " gives [1] to [4] = 10, 20, 30, 40; int.Parse
			// accepts the surrounding spaces.
			char []delimiter1={':',',','='};
			string []delimiterFileds;

			int record_num=0;
			int num_point=0;
			// The bounds and the first flag are set once, outside the layer loop, so each layer's
			// bounds also include the matched shapes of the layers before it.
			int x1=0,y1=0,x2=0,y2=0;
			bool first=true;
			string t=string.Empty;
			string bufLinea=string.Empty;
			// Layers are processed in this order; tipo is only a 1-based index into it.
			string []layers={"line","text","point","area"};
			for(int tipo=1;tipo<=layers.Length;tipo++)
			{
				// open dbf file
				string fileShpin=direct+layers[tipo-1]+"_dbf.txtx";
				string shapfileFilename_r=file_dir+layers[tipo-1]+"_dbf.txt";
				string fileShpin1=direct+layers[tipo-1]+"_shp.txtx";
				string shapfileFilename1_r=file_dir+layers[tipo-1]+"_shp.txt";
				// Old outputs are deleted first, so a layer with no match in this sheet leaves no
				// file.
				if(File.Exists(shapfileFilename_r )) 
				{
					File.Delete( shapfileFilename_r );
				}

				if(File.Exists(shapfileFilename1_r )) 
				{
					File.Delete( shapfileFilename1_r );
				}

				record_num=0;
				num_point=0;
				// The first pass counts matching shapes, sums their vertices and widens the
				// bounds, so the headers can be written before the shapes; the _shp.txtx must
				// exist whenever the _dbf.txtx does.
				if(File.Exists(fileShpin )) 
				{
					System.IO.StreamReader sr = System.IO.File.OpenText(fileShpin);
					System.IO.StreamReader sr1 = System.IO.File.OpenText(fileShpin1);
					
					// Skips the one dbf header line and the two shp header lines.
					bufLinea=sr.ReadLine();
					bufLinea=sr1.ReadLine();
					bufLinea=sr1.ReadLine();
					// The dbf file drives the loop: each dbf line is paired with the next shape
					// block in the shp file.
					while(sr.Peek() >= 0)
					{
						string bufLinea1=sr.ReadLine();
						bufLinea=sr1.ReadLine();
						delimiterFileds=bufLinea.Split(delimiter1);
						int num=int.Parse(delimiterFileds[3]);
						int num1 =int.Parse(delimiterFileds[5]);
						
						bufLinea=sr1.ReadLine();
						// A shape matches when its dbf line contains the sheet code anywhere, in
						// any field.
						if(bufLinea1.Contains(fogl))
						{
							record_num++;
							num_point+=num;
							delimiterFileds=bufLinea.Split(delimiter1);
							int w=int.Parse(delimiterFileds[1]);
							int h=int.Parse(delimiterFileds[2]);
							int m=int.Parse(delimiterFileds[3]);
							int n=int.Parse(delimiterFileds[4]);
							// Bounds union example: (10,20,30,40) then (5,25,35,38) gives
							// (5,20,35,40).
							if(first)
							{
								x1=w;
								y1=h;
								x2=m;
								y2=n;
								first=false;
							}
							else
							{
								if(x1>w)x1=w;
								if(y1>h)y1=h;
								if(x2<m)x2=m;
								if(y2<n)y2=n;
							}

						}

						// Blocks that do not match are still read through, the part line when
						// there are two or more parts and then one line per vertex, so both
						// readers stay aligned.
						if(num1>1)
						{
							bufLinea=sr1.ReadLine();
						}
						for(int i=0;i<num;i++)
						{
							bufLinea=sr1.ReadLine();
						}
					}



					sr.Close();
					sr1.Close();
				}

				// A layer with no shape in the sheet is not written; the layers after it in the
				// "line, text, point, area" order still are.
				if(record_num>0) //WorkSheet
				{
					// The second pass reopens both inputs and writes only the matching shapes,
					// renumbered.
					System.IO.StreamReader sr = System.IO.File.OpenText(fileShpin);
					System.IO.StreamReader sr1 = System.IO.File.OpenText(fileShpin1);
					System.IO.StreamWriter bufFile = new System.IO.StreamWriter(shapfileFilename_r);
					System.IO.StreamWriter bufFile1 = new System.IO.StreamWriter(shapfileFilename1_r);
			
					bufLinea=sr.ReadLine();
					bufLinea="numero records: ";
					t=record_num.ToString();
					bufLinea+=t;
					bufFile.WriteLine(bufLinea);
					
					bufLinea=sr1.ReadLine();
					delimiterFileds=bufLinea.Split(delimiter1);
					// The rebuilt header keeps the type text from field 1 and puts in the filtered
					// counts, giving "Shapefile type: ArcZ  # of Shape: 3; # of Points: 75".
					bufLinea="Shapefile type:";
					bufLinea+=delimiterFileds[1]+": "+t+"; # of Points: "+num_point.ToString();
					bufFile1.WriteLine(bufLinea);
					// The original File Bounds line is dropped and replaced by the union from the
					// first pass.
					bufLinea=sr1.ReadLine();
					bufLinea="File Bounds: ";
                    t = x1.ToString("F0", nfi);
					bufLinea+=t+" , ";
                    t = y1.ToString("F0", nfi);        
					bufLinea+=t+" , ";
                    t = x2.ToString("F0", nfi); 
					bufLinea+=t+" , ";
                    t = y2.ToString("F0", nfi); 
					 bufLinea+=t+"  ";

					 bufFile1.WriteLine( bufLinea );
					int num_record=0;
					while(sr.Peek() >= 0) // ciclo shape
					{
						string bufLinea1=sr.ReadLine();
						bufLinea=sr1.ReadLine();
						delimiterFileds=bufLinea.Split(delimiter1);
						int num=int.Parse(delimiterFileds[3]);
						t=delimiterFileds[5];
						int num1 =int.Parse(t);
						if(bufLinea1.Contains(fogl))
						{
							// Shape lines are renumbered from 0 in match order; the dbf line for
							// Shape:k gets k+1, because num_record is incremented in between.
							bufLinea="Shape:"+num_record.ToString()+",";
							bufLinea+=delimiterFileds[2];
							bufLinea+="="+delimiterFileds[3]+", nParts="+delimiterFileds[5];
							bufFile1.WriteLine( bufLinea );
						}
						bufLinea=sr1.ReadLine();
						if(bufLinea1.Contains(fogl))
						{
							bufFile1.WriteLine( bufLinea );
						}
						if(bufLinea1.Contains(fogl))
						{
							// The first field, up to the first '#', is replaced by the running
							// number right-aligned to one character less than its old width. With
							// '#' at 10, "0000000123#..." becomes "        3#..." for the third
							// match. A longer number gets no padding.
							int ind=bufLinea1.IndexOf('#');
							int finesr=bufLinea1.Length;
							string stringa=bufLinea1.Substring(ind,finesr-ind);
							num_record++;
							t=num_record.ToString();
							int old=t.Length;
							int len=ind-old-1;
							for(int i=0;i<len;i++)
							{
								t = " " + t;
							}
							string newStringa=t+stringa;
							bufFile.WriteLine(newStringa);
						}
						// Part and vertex lines are read for every shape but copied only for
						// matches.
						if(num1>1)
						{
							bufLinea=sr1.ReadLine();
							if(bufLinea1.Contains(fogl))
							{
								bufFile1.WriteLine( bufLinea );
							}
						}
						for(int i=0;i<num;i++)
						{

							bufLinea=sr1.ReadLine();
							if(bufLinea1.Contains(fogl))
							{
								
								bufFile1.WriteLine( bufLinea );
							}
						}

					}

					sr.Close();
					sr1.Close();
					bufFile.Close();
					bufFile1.Close();
				}
				else
				{
					continue;
				}
			}

			// Always returns 0; a layer without its _dbf.txtx is skipped without an error.
			return 0;
		}

		//------------------------------------------------------------
		
		#endregion
	
	}
}

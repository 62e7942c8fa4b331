/*
 * Keeps a set of named tables in memory and reads and writes them as a line-based Shift-JIS text
 * file. CD3Data holds the tables in Main_Data; each MainData has a column list (FormatDataSet, one
 * SubData per column) and rows (MDataSet), and each row's Data holds one string cell per column,
 * in the same order. The move, resize and link-repair methods keep that column alignment and the
 * index-based links between tables and rows in step after edits. CD3Data.Save and Load open the
 * shared stream in CD3DataGlobal first, and each nested Save or Load then writes to or reads from
 * it, so the file is read back in the order it was written.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System;

namespace CEdit
{
	public class CD3DataGlobal
	{
		/// <summary>
		/// The one reader and writer used by every nested Load and Save. CD3Data.Load and
		/// CD3Data.Save set them before any nested call, so the nested methods work only inside
		/// those calls.
		/// </summary>
		public static System.IO.StreamReader SR = null;
		public static System.IO.StreamWriter SW = null;
	}

	public class CD3Data
	{
		public int numDataControl = 0;
		/// <summary>
		/// Column kinds. A DATALINKTEXTBOX_OUT column's LinkNum is the index of a table in
		/// Main_Data, and its cells hold row indexes into that table. A DATALINKTEXTBOX_IN column's
		/// cells hold row indexes into its own table. The numeric value is what gets saved, so
		/// reordering or inserting members changes how existing files are read.
		/// </summary>
		public enum DATAFORMAT
		{
			NOSET = 0,
			MAINTEXTBOX,
			SUBTEXTBOX,
			NUMBERSETTEXTBOX,
			DATALINKTEXTBOX_OUT,
			DATALINKTEXTBOX_IN,
		}


		public class CD3BaseFormat
			:IDisposable
		{
			public int ControlNum = -1;
			public string Name = "";
			public DATAFORMAT Format = DATAFORMAT.NOSET;
			public CD3BaseFormat()
			{
				Name = "";
				ControlNum = -1;
			}
			public void Dispose()
			{

			}
		}

		/// <summary>
		/// One table: FormatDataSet entry k describes cell k of every row in MDataSet.
		/// </summary>
		public class MainData : CD3BaseFormat
		{
			public MainData(string name)
			{
				Name = name;
				FormatDataSet = new List<SubData>();
				MDataSet = new List<MainDataSet>();
			}
			
			public List< SubData > FormatDataSet = null;
			public List<MainDataSet> MDataSet = null;
			/// <summary>
			/// Writes the table name, the column count and one line per column, then "--2", the row
			/// count and each row. The name written here also appears in the file header.
			/// </summary>
			public void Save()
			{
				CD3DataGlobal.SW.WriteLine(Name);
				int num = FormatDataSet.Count;
				CD3DataGlobal.SW.WriteLine(num.ToString());
				for ( int i = 0; i < num; i++ )
					FormatDataSet[i].Save();
				CD3DataGlobal.SW.WriteLine( "--2" );
				CD3DataGlobal.SW.WriteLine( MDataSet.Count.ToString() );
				for (int i = 0; i < MDataSet.Count; i++)
					MDataSet[i].Save();
			}

			/// <summary>
			/// The name line is read but not used; the name comes from the header that CD3Data.Load
			/// reads first. The "--2" marker is skipped without checking its text.
			/// </summary>
			public void Load()
			{
				//名前
				string data;
				data = CD3DataGlobal.SR.ReadLine();
				//フォーマット数取得
				data = CD3DataGlobal.SR.ReadLine();
				int numformat = int.Parse( data );
				FormatDataSet = new List<SubData>();

				for( int i = 0; i < numformat; i++)
				{
					SubData sb = new SubData("");
					FormatDataSet.Add(sb);
					FormatDataSet[i].Load();
				}
				
				//--2取得;
				CD3DataGlobal.SR.ReadLine();
				int numdataset = int.Parse( CD3DataGlobal.SR.ReadLine() );
				//メインデータ作成
				MDataSet = new List<MainDataSet>(numdataset);

				for( int i = 0; i < numdataset; i++ )
				{
					MainDataSet msb = new MainDataSet("");
					MDataSet.Add( msb );
					MDataSet[i].Load();
				}
			}
		}

		/// <summary>
		/// One column. LinkNum is read only for DATALINKTEXTBOX_OUT columns; InitParam is the value
		/// SubDataSizeUp puts in each row's new cell.
		/// </summary>
		public class SubData : CD3BaseFormat
		{
			public int LinkNum = -1;
			public string InitParam = "-1";
			public SubData( string name )
			{
				LinkNum = -1;
				Name = name;
			}

			public void SetName( string name )
			{
				Name = name;
			}
			
			public void Save()
			{
				// One line of four fields split by '$', for example "4$Item$2$-1". A '$' inside
				// the name or InitParam is written twice, so Load can tell it from a split.
				CD3DataGlobal.SW.WriteLine((int)Format +"$"+ Name.Replace("$", "$$") + "$" + LinkNum.ToString() + "$" + InitParam.Replace("$", "$$"));
			}
			public void Load()
			{
				string[] s = CD3DataGlobal.SR.ReadLine().Split('$');

				// Expects at least four '$' fields, and int.Parse throws on a line that does not
				// match. An empty part inside the name is a doubled '$', since LinkNum is never
				// empty.
				Format = (DATAFORMAT)int.Parse(s[0]);
				int n = 1;
				Name = s[1];
				// Example: a name "a$b" is saved as "4$a$$b$2$-1", which splits into
				// "4","a","","b","2","-1". Because s[2] is empty, Name becomes "a$b" and n moves
				// to 3, so s[4] gives LinkNum 2.
				for( ; s[n + 1] == ""; n += 2 ) Name += "$" + s[n + 2];
				LinkNum = int.Parse(s[n + 1]);
				// Everything after LinkNum is the InitParam, rejoined with '$' and then undoubled:
				// "x$$y" splits into "x","","y", rejoins to "x$$y" and becomes "x$y".
				InitParam = string.Join("$", s, n + 2, s.Length - n - 2).Replace("$$", "$");
			}


		}

		public class MainDataSet :IDisposable
		{
			public string Name = "";
			public MainDataSet( string name )
			{
				Name = name;
				Data = new List<object>();
			}

			
			public List<object> Data = null;

			/// <summary>
			/// A new cell is "-1" or an empty string. Cells are kept as strings, as they come
			/// back from a file, because the getters and link repairs read them as strings.
			/// </summary>
			public void AddData( bool isnumber )
			{
				if( isnumber )
				{
					Data.Add("-1");
				}
				else
				{
					Data.Add("");
				}
			}

			public void SetData_int( int num , int setnumdata )
			{
				Data[num] = setnumdata.ToString();
			}
			public void SetData_string( int num , string setstringdata )
			{
				Data[num] = setstringdata;
			}
			
			public void Save()
			{
				CD3DataGlobal.SW.WriteLine(Name);
				CD3DataGlobal.SW.WriteLine(Data.Count);

				for (int i = 0; i < Data.Count; i++)
					CD3DataGlobal.SW.WriteLine( Data[i].ToString()+ "@k" );

				CD3DataGlobal.SW.WriteLine( "--3" );
			}
			public void Load()
			{
				Name = CD3DataGlobal.SR.ReadLine();
				int numdata = int.Parse( CD3DataGlobal.SR.ReadLine() );
				Data = new List<object>();
				for( int i = 0; i < numdata; i++ )
				{
					string tempstr = "";
					string loadstr = "";
					// Lines that do not end in "@k" belong to a multi-line cell and are joined
					// with CRLF. An '@' inside the text is kept.
					while( true )
					{
						loadstr = CD3DataGlobal.SR.ReadLine();
						if( loadstr.EndsWith( "@k", StringComparison.Ordinal ) )
						{
							// The "@k" suffix is dropped.
							tempstr += loadstr.Substring( 0, loadstr.Length - 2 );
							Data.Add( tempstr );
							break;
						}
						else
						{
							// The line break dropped by ReadLine is restored as CRLF, so a cell
							// saved with a bare LF comes back with CRLF.
							tempstr += loadstr + "\r\n";
						}
					}
				}
				CD3DataGlobal.SR.ReadLine();
			}

			public void Dispose()
			{
				
			}
		}

		/// <summary>
		/// The tables in file order. Their indexes are what DATALINKTEXTBOX_OUT columns store in
		/// LinkNum, so after a table is removed or moved, LinkRepair_MainDataMoveOrErase updates
		/// those links.
		/// </summary>
		public List <MainData> Main_Data = null;

		public CD3Data()
		{
			Main_Data = new List<MainData>();
			numDataControl = 0;
		}

		public void AddMainData( string name )
		{
			MainData md = new MainData( name );
			Main_Data.Add( md );
		}

		public void RemoveMainData( int num )
		{
			Main_Data.RemoveAt( num );
		}

		/// <summary>
		/// Swaps table num with the one above it, so num must be a valid index. Example: with
		/// tables A,B,C and num 2, C is removed and inserted at 1, giving A,C,B.
		/// </summary>
		public void MoveUpMainData( int num )
		{
			if( num == 0 ) return;
			if( Main_Data.Count == 1 ) return;
			MainData temp = Main_Data[ num ];
			Main_Data.RemoveAt( num );
			Main_Data.Insert( num-1, temp );
		}

		public void MoveDownMainData( int num )
		{
			if (Main_Data.Count -1 ==  num) return;
			if( Main_Data.Count == 1 ) return;
			MainData temp = Main_Data[num];
			Main_Data.RemoveAt(num);
			Main_Data.Insert(num + 1, temp);
		}

		/// <summary>
		/// Swaps row subnum with the row above it in table mainnum. Only mainnum is range-checked,
		/// and a bad value shows a message box rather than throwing.
		/// </summary>
		public void MoveUpSubData( int mainnum , int subnum )
		{
			if( mainnum > -1 && mainnum < Main_Data.Count )
			{
				if( subnum == 0 ) return;
				if( Main_Data[mainnum].MDataSet.Count == 1 ) return;
				MainDataSet temp = Main_Data[mainnum].MDataSet[subnum];
				Main_Data[mainnum].MDataSet.RemoveAt( subnum );
				Main_Data[mainnum].MDataSet.Insert( subnum-1, temp );
			}
			else
			{
				MessageBox.Show( "対象のメインデータ番号が異常です：MoveupSubData() メインデータ番号: " + mainnum.ToString() );
			}
		}

		public void MoveDownSubData( int mainnum, int subnum )
		{
			if (mainnum > -1 && mainnum < Main_Data.Count)
			{
				if (subnum == Main_Data[mainnum].MDataSet.Count - 1) return;
				if (Main_Data[mainnum].MDataSet.Count == 1) return;
				MainDataSet temp = Main_Data[mainnum].MDataSet[subnum];
				Main_Data[mainnum].MDataSet.RemoveAt(subnum);
				Main_Data[mainnum].MDataSet.Insert(subnum+1, temp);
			}
			else
			{
				MessageBox.Show("対象のメインデータ番号が異常です：MoveupSubData() メインデータ番号: " + mainnum.ToString());
			}
		}

		
		/// <summary>
		/// Moves column form_num up one place and moves cell form_num of every row the same way, so
		/// cell k of each row keeps matching FormatDataSet[k]. Example: columns X,Y,Z with form_num
		/// 2 become X,Z,Y, and each row's cells are reordered to match.
		/// </summary>
		public void DataFormatMoveUp( int main_num, int form_num )
		{
			if (main_num < 0 || main_num >= Main_Data.Count )
			{
				MessageBox.Show("main_num値が異常です：DataFormatMoveUp() main_num = " + main_num.ToString());
				return;
			}
			if (form_num < 0 || form_num >= Main_Data[main_num].FormatDataSet.Count)
			{
				MessageBox.Show("form_num値が異常です：DataFormatMoveUp() form_num = " + form_num.ToString());
				return;
			}
			//先頭なら移動できません
			if( form_num == 0 || Main_Data[main_num].FormatDataSet.Count == 1 ) return;

			SubData tempdata = Main_Data[main_num].FormatDataSet[ form_num ];
			Main_Data[main_num].FormatDataSet.RemoveAt( form_num );
			Main_Data[main_num].FormatDataSet.Insert( form_num-1, tempdata);
			
			for( int i = 0; i< Main_Data[main_num].MDataSet.Count; i++ )
			{
				object temp = Main_Data[main_num].MDataSet[i].Data[form_num];
				Main_Data[main_num].MDataSet[i].Data.RemoveAt(form_num);
				Main_Data[main_num].MDataSet[i].Data.Insert(form_num - 1, temp);
			}
		}

		public void DataFormatMoveDown(int main_num, int form_num)
		{
			if( main_num < 0 || main_num >= Main_Data.Count)
			{
				MessageBox.Show("main_num値が異常です：DataFormatMoveUp() main_num = " + main_num.ToString());
				return;
			}
			if( form_num < 0 || form_num >= Main_Data[main_num].FormatDataSet.Count)
			{
				MessageBox.Show("form_num値が異常です：DataFormatMoveUp() form_num = " + form_num.ToString());
				return;
			}
			//最終要素なら何もできません
			if( form_num == Main_Data[ main_num ].FormatDataSet.Count-1 || Main_Data[ main_num ].FormatDataSet.Count == 1 ) return;

			SubData tempdata = Main_Data[main_num].FormatDataSet[form_num];
			Main_Data[main_num].FormatDataSet.RemoveAt(form_num);
			Main_Data[main_num].FormatDataSet.Insert(form_num + 1, tempdata);

			for( int i = 0; i< Main_Data[main_num].MDataSet.Count; i++ )
			{
				object temp = Main_Data[main_num].MDataSet[i].Data[form_num];
				Main_Data[main_num].MDataSet[i].Data.RemoveAt(form_num);
				Main_Data[main_num].MDataSet[i].Data.Insert(form_num + 1, temp);
			}
		}

		/// <summary>
		/// Appends one cell to each row, filled with the last column's InitParam. The new column
		/// must therefore already be at the end of FormatDataSet, and at least one column must
		/// exist.
		/// </summary>
		public void SubDataSizeUp( int main_num )
		{
			if (main_num < 0 || main_num >= Main_Data.Count)
			{
				MessageBox.Show("main_num値が異常です：SubDataSizeUp() main_num = " + main_num.ToString());
				return;
			}

			for (int i = 0; i < Main_Data[main_num].MDataSet.Count ;i++ )
			{
				Main_Data[main_num].MDataSet[i].Data.Add( Main_Data[main_num].FormatDataSet[ Main_Data[main_num].FormatDataSet.Count-1 ].InitParam );
			}
		}


		/// <summary>
		/// Removes cell format_num from each row; FormatDataSet is not changed here, and format_num
		/// is not range-checked.
		/// </summary>
		public void SubDataSizeDown( int main_num , int format_num )
		{
			if (main_num < 0 || main_num >= Main_Data.Count)
			{
				MessageBox.Show("main_num値が異常です：SubDataSizeDown() main_num = " + main_num.ToString());
				return;
			}
			for (int i = 0; i < Main_Data[main_num].MDataSet.Count; i++)
			{
				Main_Data[ main_num ].MDataSet[ i ].Data.RemoveAt( format_num );
			}
		}

		/// <summary>
		/// Updates every DATALINKTEXTBOX_OUT LinkNum after table main_num is erased (type 0), moved
		/// up (1) or moved down (2). Types 1 and 2 swap the same pair of indexes that
		/// MoveUpMainData and MoveDownMainData exchange.
		/// </summary>
		public void LinkRepair_MainDataMoveOrErase( int main_num ,int type )
		{
			if (main_num < 0 || main_num >= Main_Data.Count)
			{
				MessageBox.Show("main_num値が異常です：LinkRepair_MainDataMoveOrErase() main_num = " + main_num.ToString());
				return;
			}
			switch( type )
			{ 
				//削除
				case 0://削除先へのリンクを破壊し、後ろを詰める
					LinkDeleteMainData( main_num );
					break;
				case 1://上移動
					LinkRepairMainData( main_num-1 , main_num );
					break;
				case 2://下移動
					LinkRepairMainData( main_num , main_num+1  );
					break;
				default:
					MessageBox.Show( "登録されていない処理です：LinkRepair_MainDataMoveOrErase()" );
					break;
			}
		}

		/// <summary>
		/// Swaps the two table indexes in every outgoing link. Because the swap is symmetric, the
		/// result is the same whichever index is passed first; links to other tables are left
		/// alone.
		/// </summary>
		private void LinkRepairMainData( int sub_data1 , int sub_data2 )
		{
			for (int i = 0; i < Main_Data.Count; i++)
			{
				for (int j = 0; j < Main_Data[i].FormatDataSet.Count; j++)
				{
					if (Main_Data[i].FormatDataSet[j].Format == DATAFORMAT.DATALINKTEXTBOX_OUT)
					{
						if  (Main_Data[i].FormatDataSet[j].LinkNum == sub_data1)
							Main_Data[i].FormatDataSet[j].LinkNum = sub_data2;
						else if( Main_Data[i].FormatDataSet[j].LinkNum == sub_data2 )
							Main_Data[i].FormatDataSet[j].LinkNum = sub_data1;
					}
				}
			}
		}

		//データ削除
		private void LinkDeleteMainData( int numdata )
		{
			// Example: erasing table 1 of A,B,C turns a link to 1 into -1 and a link to 2 into 1,
			// which is C's index after RemoveMainData; links to 0 stay as they are.
			for( int i = 0; i < Main_Data.Count; i++ )
			{
				for( int j = 0; j < Main_Data[i].FormatDataSet.Count; j++ )
				{
					if( Main_Data[i].FormatDataSet[j].Format == DATAFORMAT.DATALINKTEXTBOX_OUT )
					{
						if( Main_Data[i].FormatDataSet[j].LinkNum ==numdata )
						{
							//リンクを破壊
							Main_Data[i].FormatDataSet[j].LinkNum = -1;
						}
						// Links to the tables after it follow them down by one.
						else if( Main_Data[i].FormatDataSet[j].LinkNum > numdata )
							Main_Data[i].FormatDataSet[j].LinkNum--;
					}
				}
			}
		}

		/// <summary>
		/// Fixes the DATALINKTEXTBOX_IN cells of table main_num after its row sub_data is erased,
		/// moved up or moved down. Only this table is scanned, because IN cells point at rows of
		/// their own table.
		/// </summary>
		public void LinkRepair_SubDataMoveOrErase_In( int main_num, int sub_data, int type )
		{
			if (main_num < 0 || main_num >= Main_Data.Count)
			{
				MessageBox.Show("main_num値が異常です：LinkRepair_SubDataMoveOrErase() main_num = " + main_num.ToString());
				return;
			}
			MainData maindata = Main_Data[main_num];
			switch (type)
			{
				//削除
				case 0://削除先へのリンクを破壊し、後ろを詰める
					LinkDelete_In(ref maindata, sub_data);
					break;
				case 1://上移動
					LinkRepair_In( ref maindata , sub_data-1, sub_data);
					break;
				case 2://下移動
					LinkRepair_In( ref maindata , sub_data, sub_data+1);
					break;
				default:
					MessageBox.Show("登録されていない処理です：LinkRepair_SubDataMoveOrErase()");
					break;
			}
		}

		/// <summary>
		/// Scans every table, because any table's OUT columns can link to main_num; the type values
		/// mean the same as in the _In variant.
		/// </summary>
		public void LinkRepair_SubDataMoveOrErase_Out( int main_num , int sub_data , int type )
		{
			if (main_num < 0 || main_num >= Main_Data.Count)
			{
				MessageBox.Show("main_num値が異常です：LinkRepair_SubDataMoveOrErase() main_num = " + main_num.ToString());
				return;
			}
			switch (type)
			{
				//削除
				case 0://削除先へのリンクを破壊し、後ろを詰める
					LinkDelete_Out( main_num, sub_data );
					break;
				case 1://上移動
					LinkRepair_Out( main_num , sub_data - 1, sub_data);
					break;
				case 2://下移動
					LinkRepair_Out( main_num, sub_data, sub_data + 1);
					break;
				default:
					MessageBox.Show("登録されていない処理です：LinkRepair_SubDataMoveOrErase()");
					break;
			}
		}

		/// <summary>
		/// Swaps the two row indexes in each IN cell of the table. Each such cell must hold an
		/// integer string such as "-1", since int.Parse throws on the empty string that
		/// AddData(false) creates.
		/// </summary>
		private void LinkRepair_In( ref MainData maindata , int sub_data1, int sub_data2 )
		{
			for (int i = 0; i < maindata.FormatDataSet.Count; i++)
			{
				if (maindata.FormatDataSet[i].Format == DATAFORMAT.DATALINKTEXTBOX_IN)
				{
					for( int j = 0; j<maindata.MDataSet.Count ; j++ )
					{
						int val = int.Parse((string)maindata.MDataSet[j].Data[i]);
						if (val == sub_data1)
							maindata.MDataSet[j].Data[i] = sub_data2.ToString();
						else if (val == sub_data2)
							maindata.MDataSet[j].Data[i] = sub_data1 .ToString();
					}
				}
			}
		}

		/// <summary>
		/// Only OUT columns whose LinkNum equals main_num hold row indexes into that table, so only
		/// their cells change. Example: moving row 3 up swaps 2 and 3, so "3" becomes "2" and "2"
		/// becomes "3".
		/// </summary>
		private void LinkRepair_Out( int main_num , int sub_data1, int sub_data2)
		{
			for (int i = 0; i < Main_Data.Count; i++)
			{
				for (int j = 0; j < Main_Data[i].FormatDataSet.Count; j++)
				{
					if (Main_Data[i].FormatDataSet[j].Format == DATAFORMAT.DATALINKTEXTBOX_OUT && Main_Data[i].FormatDataSet[j].LinkNum == main_num )
					{
						for( int k = 0; k<Main_Data[i].MDataSet.Count ; k++ )
						{
							int val = int.Parse( (string)Main_Data[ i ].MDataSet[ k ].Data[ j ] );
							if( val == sub_data1 )
								Main_Data[i].MDataSet[k].Data[j] = sub_data2.ToString();
							else if( val == sub_data2 )
								Main_Data[i].MDataSet[k].Data[j] = sub_data1.ToString(); 
						}
					}
				}
			}
		}

		//データ削除
		private void LinkDelete_In( ref MainData maindata, int sub_data )
		{
			for (int i = 0; i < maindata.FormatDataSet.Count; i++)
			{
				if (maindata.FormatDataSet[i].Format == DATAFORMAT.DATALINKTEXTBOX_IN)
				{
					for( int j = 0; j< maindata.MDataSet.Count; j++ )
					{
						int val = int.Parse( (string)maindata.MDataSet[ j ].Data[ i ] );

						// Clears cells that point at the deleted row, and moves cells that point
						// past it up by one, as those rows move up.
						if( val == sub_data )
							maindata.MDataSet[ j ].Data[ i ] = "-1";
						else if( val > sub_data )
							maindata.MDataSet[ j ].Data[ i ] = (val - 1).ToString();
					}
				}
			}
		}

		/// <summary>
		/// The OUT counterpart of LinkDelete_In: in every column linked to main_num, a cell equal
		/// to sub_data becomes "-1" and larger values drop by one.
		/// </summary>
		private void LinkDelete_Out( int main_num, int sub_data )
		{
			for (int i = 0; i < Main_Data.Count; i++)
			{
				for (int j = 0; j < Main_Data[i].FormatDataSet.Count; j++)
				{
					if (Main_Data[i].FormatDataSet[j].Format == DATAFORMAT.DATALINKTEXTBOX_OUT && Main_Data[ i ].FormatDataSet[j].LinkNum == main_num )
					{
						for (int k = 0; k < Main_Data[i].MDataSet.Count; k++)
						{
							int val = int.Parse((string)Main_Data[i].MDataSet[k].Data[j]);
							if (val == sub_data)
								Main_Data[i].MDataSet[k].Data[j] = "-1";
							else if (val > sub_data)
								Main_Data[i].MDataSet[k].Data[j] = (val - 1).ToString();
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes row subnum of table mainnum. Link cells that point at it are updated by the
		/// LinkRepair_SubDataMoveOrErase methods, not here.
		/// </summary>
		public void RemoveSubData(int mainnum, int subnum)
		{
			if (mainnum < 0 || Main_Data.Count <= mainnum) 
			{
				MessageBox.Show("メインデータ番号が異常です：RemoveSubData() mainnum =" + mainnum.ToString() + ", subnum = " + subnum.ToString());
				return;
			}

			Main_Data[mainnum].MDataSet.RemoveAt(subnum);
		}

		public int GetMainDataNum()
		{
			return Main_Data.Count;
		}

		/// <summary>
		/// Cells hold strings, so the value is parsed from text.
		/// </summary>
		public int GetIntData(int main_num, int sub_num, int content_num)
		{
			return int.Parse( (string)Main_Data[main_num].MDataSet[sub_num].Data[content_num] );
		}

		public string GetStringData(int main_num, int sub_num, int content_num)
		{
			return (string)Main_Data[main_num].MDataSet[sub_num].Data[content_num];
		}
		/// <summary>
		/// float.Parse uses the current culture, so the decimal separator in the cell must match
		/// it.
		/// </summary>
		public float GetFloatData(int main_num, int sub_num, int content_num)
		{
			return float.Parse((string)Main_Data[main_num].MDataSet[sub_num].Data[content_num]);
		}
		public int GetSubDataNum(int maindatanum)
		{
			return Main_Data[maindatanum].MDataSet.Count;
		}


		public void Clear()
		{
			Main_Data.Clear();
		}

		/// <summary>
		/// Reads the header first (the table count, one name per table and the "--1" marker),
		/// creates the tables from those names, then has each table read its columns and rows in
		/// the same order. The finally block closes the reader even when a line fails to parse;
		/// Main_Data then holds whatever was built before the failure.
		/// </summary>
		public void Load( string path )
		{
			Clear();
			CD3DataGlobal.SR = new System.IO.StreamReader( path, Encoding.GetEncoding( "shift_jis" ) );
			try
			{
				int numcontrol = int.Parse(CD3DataGlobal.SR.ReadLine());
				Main_Data = new List< MainData >();
				for( int i = 0; i < numcontrol; i++ )
				{
					MainData temp = new MainData( CD3DataGlobal.SR.ReadLine() );
					Main_Data.Add( temp );
				}
				CD3DataGlobal.SR.ReadLine();
				for( int i = 0; i < numcontrol; i++ )
				{
					Main_Data[i].Load();
				}
			}
			finally
			{
				CD3DataGlobal.SR.Close();
				CD3DataGlobal.SR.Dispose();
			}
		}

		/// <summary>
		/// Writes the header (table count, names and "--1"), then each table in order. The file is
		/// overwritten rather than appended, and it is written in Shift-JIS to match the encoding
		/// Load reads.
		/// </summary>
		public void Save( string path )
		{
			CD3DataGlobal.SW = new System.IO.StreamWriter(path, false, Encoding.GetEncoding("shift_jis"));
			CD3DataGlobal.SW.WriteLine(Main_Data.Count.ToString());
			for (int i = 0; i < Main_Data.Count; i++)
			{
				CD3DataGlobal.SW.WriteLine(Main_Data[i].Name);
			}
			CD3DataGlobal.SW.WriteLine( "--1" );
			for( int i = 0; i < Main_Data.Count; i++)
			{
				Main_Data[i].Save();
			}
			CD3DataGlobal.SW.Close();
			CD3DataGlobal.SW.Dispose();
		}

		public string GetMainDataName(int main_num)
		{
			return Main_Data[main_num].Name;
		}

		public string GetSubDataName(int main_num, int sub_num)
		{	
			return Main_Data[main_num].MDataSet[sub_num].Name;
		}

		public void SetMainDataName(int main_num, string name)
		{
			Main_Data[main_num].Name = name;
		}

		public void SetSubDataName(int main_num, int sub_num, string name)
		{
			Main_Data[main_num].MDataSet[ sub_num ].Name = name;
		}

	}
}

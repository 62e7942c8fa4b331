using System;
using System.IO;
using System.Linq;
using CEdit;

/// <summary>
/// Reads a .cdd file saved by the editor with LoadSaveFunc, then, given a second file name,
/// builds, saves and loads a CD3Data there.
/// </summary>
static class Example
{
	static void Main( string[] args )
	{
		// The first line of a .cdd file is its page count.
		EditData[] pages = new EditData[int.Parse( File.ReadLines( args[0] ).First() )];
		LoadSaveFunc.Load( args[0], pages );
		for( int i = 0; i < pages.Length; i++ )
		{
			Console.WriteLine( "page " + i );
			for( int y = 0; y < pages[i].Data.GetLength( 0 ); y++ )
				for( int x = 1; x < pages[i].Data.GetLength( 1 ); x++ )
				{
					if( pages[i].DataType[y, x] == (int)ESettingSqurType.Int ) Console.WriteLine( "  [" + y + "," + x + "] Int " + pages[i].GetIntData( y, x ) );
					if( pages[i].DataType[y, x] == (int)ESettingSqurType.String ) Console.WriteLine( "  [" + y + "," + x + "] String " + pages[i].GetStringData( y, x ) );
				}
		}
		if( args.Length < 2 ) return;

		CD3Data data = new CD3Data();
		data.AddMainData( "商品" );
		data.AddMainData( "分類" );
		CD3Data.SubData link = new CD3Data.SubData( "分類" );
		link.Format = CD3Data.DATAFORMAT.DATALINKTEXTBOX_OUT;
		link.LinkNum = 1;
		data.Main_Data[0].FormatDataSet.Add( link );
		data.SubDataSizeUp( 0 );
		CD3Data.SubData name = new CD3Data.SubData( "名前" );
		name.Format = CD3Data.DATAFORMAT.MAINTEXTBOX;
		data.Main_Data[1].FormatDataSet.Add( name );
		data.SubDataSizeUp( 1 );
		string[] names = { "果物", "野菜" };
		for( int i = 0; i < names.Length; i++ )
		{
			data.Main_Data[1].MDataSet.Add( new CD3Data.MainDataSet( "分類" + i ) );
			data.Main_Data[1].MDataSet[i].AddData( false );
			data.Main_Data[1].MDataSet[i].SetData_string( 0, names[i] );
			data.Main_Data[0].MDataSet.Add( new CD3Data.MainDataSet( "商品" + i ) );
			data.Main_Data[0].MDataSet[i].AddData( false );
			data.Main_Data[0].MDataSet[i].SetData_string( 0, i.ToString() );
		}
		// 果物 moves below 野菜 and the links follow, then the tables change places.
		data.MoveDownSubData( 1, 0 );
		data.LinkRepair_SubDataMoveOrErase_Out( 1, 0, 2 );
		data.MoveUpMainData( 1 );
		data.LinkRepair_MainDataMoveOrErase( 1, 1 );
		data.Save( args[1] );

		CD3Data loaded = new CD3Data();
		loaded.Load( args[1] );
		foreach( CD3Data.MainData table in loaded.Main_Data )
		{
			Console.WriteLine( "table " + table.Name );
			foreach( CD3Data.SubData column in table.FormatDataSet )
				Console.WriteLine( "  column " + column.Name + " " + column.Format + " link " + column.LinkNum );
			foreach( CD3Data.MainDataSet row in table.MDataSet )
				Console.WriteLine( "  row " + row.Name + ": " + string.Join( ", ", row.Data ) );
		}
	}
}

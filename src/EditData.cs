/*
 * Reads the page tables that DataGridView_Original.Save writes into EditData objects, one per
 * page. Each EditData holds cells [row, column] with a parallel type table: heading rows and the
 * last row are Boot, whole numbers are int, and anything else is a string. GetIntData and
 * GetStringData cast a cell back, showing a message box first when the stored type differs.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace CEdit
{
    /// <summary>
    /// データの型の種類だよ
    /// </summary>
    public enum ESettingSqurType
    {
        Boot = -1,
        String = 0,
        Int = 1
    }

    /// <summary>
    /// エディットに使用するデータを収納するクラスだよ！
    /// </summary>
    public class EditData
    {
        /// <summary>
        /// データを格納する配列だよ
        /// </summary>
        public object[,] Data = null;

        /// <summary>
        /// データの型を格納する配列だよ
        /// </summary>
        public int[,] DataType = null;

        /// <summary>
        /// Dataに入っているデータを整数として返す
        /// </summary>
        public int GetIntData( int num1 , int num2 )
        {
            if (DataType[num1, num2] != (int)ESettingSqurType.Int) MessageBox.Show("このデータはInt型ではありません num:" + num1.ToString() + " " + num2.ToString());
            // On a Boot cell the message shows and -1 is still returned, since that value is
            // stored as an int; a String cell makes this cast throw.
            return (int)Data[num1, num2];
        }

        /// <summary>
        /// Dataに入っているデータを文字列として返す
        /// </summary>
        public string GetStringData( int num1, int num2 )
        {
            if (DataType[num1, num2] != (int)ESettingSqurType.String) MessageBox.Show("このデータはString型ではありません num:" + num1.ToString() + " " + num2.ToString());
            // A Boot or Int cell holds a boxed int, so this cast throws after the message.
            return (string)Data[num1, num2];
        }

    }

    /// <summary>
    /// ロードとセーブの入出力を管理するクラスだぜ
    /// </summary>
    public class LoadSaveFunc
    {
        /// <summary>
        /// StreamReaderの変数SR
        /// </summary>
        static public StreamReader SR;

        /// <summary>
        /// 指定したパスからcddファイルを読み込み
        /// EditData型の変数を配列の数だけ生成する
        /// </summary>
        static public void Load(string path, EditData[] edit)
        {
            // The caller sizes the array, and its length decides how many pages are read; a file
            // with fewer pages makes int.Parse throw on a null line.
            SR = new StreamReader( path , Encoding.GetEncoding("shift_jis") );

            try
            {
                /// 「CDD_DATA」と書かれた出だしの部分を飛ばす
                SR.ReadLine();

                /// 配列eから読み込んだデータを引き出して格納
                for (int i = 0; i < edit.Length; i++)
                {
                    edit[i] = new EditData();
                    LoadEditData( ref edit[i] );
                }
            }
            finally
            {
                SR.Close();
                SR.Dispose();
            }
        }

        /// <summary>
        /// EditData1つぶん読み込む
        /// </summary>
        static public void LoadEditData(ref EditData edit)
        {
            /// 名前を飛ばす
            SR.ReadLine();
            int iTemp;

            /// EditData 読み込んだデータを格納する配列を作る
            int tate = int.Parse(SR.ReadLine());
            // The first count read is the row count and the second the column count, the order
            // SavePage writes; these arrays are [row, column].
            int yoko = int.Parse(SR.ReadLine());
            edit.Data = new object[tate, yoko];
            edit.DataType = new int[tate, yoko ];

            /// EditData.Data 配列にデータを格納する
            for (int y = 0 ; y < tate ; y ++ )
            {
                for (int x = 0; x < yoko; x ++)
                {   // 見出しの3行目まで、またはエンド1行目は全部非格納対象 
                    // Rows 0–2 and the last row are skipped, so with 7 rows only rows 3–5 are
                    // kept; each skipped line is still read to stay in step.
                    if( y < 3 || y == tate - 1 )
                    {
                        edit.Data[y, x] = -1;
                        edit.DataType[y, x] = (int)ESettingSqurType.Boot;
                        SR.ReadLine();
                    }
                    else
                    {
                        string temp = SR.ReadLine();
                        // Cells are not decoded from '^' and '@', and an empty line becomes a
                        // String "".
                        if (int.TryParse(temp, out iTemp) == true)
                        {
                            // Only whole numbers are Int; others such as "2.5" stay String.
                            edit.Data[y, x] = iTemp;
                            edit.DataType[y,x] = (int)ESettingSqurType.Int;
                        }
                        else
                        {
                            edit.Data[y, x] = temp;
                            edit.DataType[y,x] = (int)ESettingSqurType.String;
                        }
                    }
                }
            }


        }
    }
}

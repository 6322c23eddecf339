/*
 * Static helpers that run SQL Server commands through one shared SqlConnection kept in Myconn.
 * Each helper calls getcon, which builds the connection string from the four static settings and
 * opens a new connection, then runs its command. Most helpers close that connection through
 * con_close before they return. The lookup helpers first call GetCount, so an empty table returns
 * a default without running the main query. getReader returns a live reader and leaves the shared
 * connection open, so closing it is up to the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace MSDB
{
public class MsDB
{

    /// <summary>
    /// getcon reads these four settings on every call, so a change takes effect at the next getcon.
    /// </summary>
    public static string strIP="127.0.0.1";
    public static string DBName="ERP_FC2";
    public static string strUI="sa";
    public static string strPWD="YOUR_PASSWORD";
            
    /// <summary>
    /// Holds the most recently built connection string; getcon overwrites it each time.
    /// </summary>
    public  static  string  M_str_sqlcon="";
     
    /// <summary>
    /// Shared by every helper, and each getcon replaces it. In Field_Max, GetCount opens and closes
    /// one connection, then Field_Max opens another.
    /// </summary>
    public static SqlConnection Myconn;              
                
     //   Connection对象代表到数据源的唯一会话。在客户机/服务器数据库系统中，它等效于到服务器的网络连接。除了提供到数据源的
     //   连接外，Connection 对象还可用来处理事务处理（如果数据源支持）。另外，可以检查连接错误。

        public static  SqlConnection getcon()
        {
               try
               {
                   // The values are joined in a fixed order: Data Source, Database, User id, then
                   // PWD.
                   M_str_sqlcon= "Data Source=" + strIP + ";Database=" + DBName +  ";User id=" + strUI + ";PWD=" + strPWD;
                   Myconn=new SqlConnection(M_str_sqlcon);
                   Myconn.Open();  
                   return Myconn;
               }
               catch  
               {
                   // Any failure returns null, but the helpers here ignore the return value and
                   // use Myconn directly. A failed open therefore shows up as an exception from
                   // the next command.
                   return null;
               }     
        }

        /// <summary>
        /// Instance wrapper, but the connection it opens is still the static Myconn.
        /// </summary>
        public void con_open()
        {
                 getcon();
        }         

        public static void con_close()
        {
                // Closes only an open connection; if getcon has never run, Myconn is null and this
                // line throws.
                if(Myconn.State==ConnectionState.Open)
                {
                   Myconn.Close();
                   Myconn.Dispose();
                }
        }

        public static SqlDataReader getReader(string SQLstr)
        {
              getcon();
              SqlCommand SqlComd=Myconn.CreateCommand();
              SqlComd.CommandText=SQLstr;
              // The reader depends on the shared connection staying open; a later helper call that
              // runs con_close ends it.
              SqlDataReader SqlReader=SqlComd.ExecuteReader();
              return SqlReader;
        }

        public static int Exsqlcmd(string SQLstr)
        {
           // Stays 0 when the command throws, so callers cannot tell an error from zero affected
           // rows.
           int RowResult=0;
           try
           {
                getcon();
                System.Data.SqlClient.SqlCommand m_sqlCommand=new System.Data.SqlClient.SqlCommand(SQLstr,Myconn);
                RowResult=m_sqlCommand.ExecuteNonQuery();
                m_sqlCommand.Dispose();
                return RowResult;
           }
           catch
           { 
                 return RowResult;
           }
           finally
           { 
                 con_close();
           }
        }

        /// <summary>
        /// Same flow as Exsqlcmd, except the values are sent as parameters instead of being part of
        /// the text.
        /// </summary>
        private static int ExsqlcmdWithParams(string SQLstr, params SqlParameter[] parameters)
        {
           int RowResult=0;
           try
           {
                getcon();
                System.Data.SqlClient.SqlCommand m_sqlCommand=new System.Data.SqlClient.SqlCommand(SQLstr,Myconn);
                m_sqlCommand.Parameters.AddRange(parameters);
                RowResult=m_sqlCommand.ExecuteNonQuery();
                m_sqlCommand.Dispose();
                return RowResult;
           }
           catch
           { 
                 return RowResult;
           }
           finally
           { 
                 con_close();
           }
        }

        public static int GetCount(string TableName)
        {
               getcon();
               System.Data.SqlClient.SqlCommand m_sqlCommand=new SqlCommand("select count(*) from "+ TableName,Myconn);
               // count(*) comes back as an int, which is why the direct cast works.
               int Result=(int)m_sqlCommand.ExecuteScalar();
               m_sqlCommand.Dispose();
               con_close();
               return Result;
        }

         public static string  Field_Max(string FieldName,string TableName)
         {
                   string  Result="";
                   // For an empty table this returns "" without running max.
                   if(GetCount(TableName)==0)
                   {
                       return Result;
                   }
                   getcon();
                   System.Data.SqlClient.SqlCommand m_sqlCommand=new SqlCommand("select max("+FieldName+") from "+ TableName,Myconn);
                   Result=m_sqlCommand.ExecuteScalar()?.ToString();
                   m_sqlCommand.Dispose();
                   con_close();
                   return Result;
         }


         public static bool RecordISTrue(string Value,string FieldName,string TableName)
         {
                   bool  Result=false;
                   if(GetCount(TableName)==0)
                   {
                       return Result;
                   }               
                   getcon();
                   string sql="select count(*) from "+TableName+" where  "+FieldName+"=@Value";
                   System.Data.SqlClient.SqlCommand m_sqlCommand=new SqlCommand(sql,Myconn);
                   // A null Value is sent as DBNull. Compared with "=", SQL NULL matches no row
                   // under default settings, so the result is false.
                   m_sqlCommand.Parameters.AddWithValue("@Value",(object)Value ?? DBNull.Value);
                   int Num=(int)m_sqlCommand.ExecuteScalar();
                   m_sqlCommand.Dispose();
                   con_close();
                   Result= Num>0;
                   return Result;
         }

         public static string GetAField(string TableName,string wherefield,string whereValue,string resultField)
         {
                   string Result="";
                   if(GetCount(TableName)==0)
                   {
                          return Result;
                   }               

                   getcon();
                   string sql="select "+resultField+" from "+TableName+" where "+wherefield+"=@whereValue";
                   System.Data.SqlClient.SqlCommand m_sqlCommand=new SqlCommand(sql,Myconn);
                   m_sqlCommand.Parameters.AddWithValue("@whereValue",(object)whereValue ?? DBNull.Value);
                   // ExecuteScalar gives the first column of the first matching row. With no match
                   // it returns null, so Result becomes null, not "".
                   Result=m_sqlCommand.ExecuteScalar()?.ToString();
                   m_sqlCommand.Dispose();
                   con_close();
                   return Result;
         }

         //替换
        public static int replaceData(string TableName,string FieldName,string FirstWord,string LastWord)
        {
            // There is no where clause, so every row is rewritten. For example, "abcab" with
            // FirstWord "ab" and LastWord "x" becomes "xcx".
            string SQLcmd="UpDate "+TableName+" set "+FieldName+"= replace("+FieldName+",@FirstWord,@LastWord)";
            int flag=ExsqlcmdWithParams(SQLcmd,
                new SqlParameter("@FirstWord",(object)FirstWord ?? DBNull.Value),
                new SqlParameter("@LastWord",(object)LastWord ?? DBNull.Value));
            return flag;
        }

      public static string[] GetArrayStr(string SQL)
        {
                    getcon();
                    SqlCommand SqlComd=Myconn.CreateCommand();
                    SqlComd.CommandText=SQL;
                    SqlDataReader MyDataReader=SqlComd.ExecuteReader();
                    int i=0;
                    // The first run only counts rows to size the array. The reader is closed
                    // inside the count, so the command is run again on the next line to read the
                    // values.
                    int n=GetDataReaderCount(MyDataReader);
                    string[] point=new string[n];
                    MyDataReader = SqlComd.ExecuteReader();
                    try
                    {   
                        while(MyDataReader.Read())
                        {
                            // Only column 0 is kept; a database null becomes "" through
                            // DBNull.ToString.
                            point[i] = MyDataReader.GetValue(0).ToString();   
                            i=i+1;
                        }
                        return point;
                    }         
                    finally
                    {   
                        MyDataReader.Close();
                        SqlComd.Dispose();   
                        con_close();
                    }
        }

       public static int GetDataReaderCount(SqlDataReader dr) 
       {
            int count=0; 
            while (dr.Read())
            {
                  count++;
            }
            // The reader is used up and closed here, so the caller cannot read it again.
            dr.Close();
            return count; 
       }                       
       ~MsDB()
       {

       }
   }//class end
}//NameSpace end

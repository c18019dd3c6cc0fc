// Stand-in for the Jet OLE DB provider, which can't be had here (Mono's System.Data.OleDb throws
// NotImplementedException on Open). It holds only the members that src/ calls and hands the SQL
// unchanged to SQLite through Mono.Data.Sqlite; the database is the SQLite file named by the
// connection string's Data Source, a relative path being taken from the site's root.
// Compiled into the site's assembly, these types take the place of Mono's (CS0436).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal enum OleDbType
	{
		Integer,
		VarWChar
	}

	internal class OleDbException : Exception
	{
		public OleDbException(SqliteException inner) : base(inner.Message, inner)
		{
		}
	}

	internal class OleDbConnection : IDisposable
	{
		internal SqliteConnection sqlite;

		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder builder=new DbConnectionStringBuilder();
			builder.ConnectionString=connectionString;
			string file=Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)builder["Data Source"]);
			sqlite=new SqliteConnection("Data Source="+file);
		}

		public void Open()
		{
			sqlite.Open();
		}

		public void Close()
		{
			sqlite.Close();
		}

		public void Dispose()
		{
			sqlite.Dispose();
		}
	}

	internal class OleDbParameter
	{
		public string ParameterName;
		public object Value;

		public OleDbParameter(string name, object value)
		{
			ParameterName=name;
			Value=value;
		}

		public OleDbParameter(string name, OleDbType dataType, int size)
		{
			ParameterName=name;
		}

		public OleDbParameter(string name, OleDbType dataType, int size, string sourceColumn)
		{
			ParameterName=name;
		}
	}

	internal class OleDbParameterCollection
	{
		internal ArrayList list=new ArrayList();

		public OleDbParameter Add(OleDbParameter parameter)
		{
			list.Add(parameter);
			return parameter;
		}

		public OleDbParameter this[string name]
		{
			get
			{
				foreach(OleDbParameter parameter in list)
					if(parameter.ParameterName==name)
						return parameter;
				throw new IndexOutOfRangeException(name);
			}
		}
	}

	internal class OleDbCommand
	{
		string commandText;
		OleDbConnection connection;
		OleDbParameterCollection parameters=new OleDbParameterCollection();

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			this.commandText=commandText;
			this.connection=connection;
		}

		public OleDbConnection Connection
		{
			get { return connection; }
		}

		public OleDbParameterCollection Parameters
		{
			get { return parameters; }
		}

		// OLE DB binds the parameters in the order they were added, whatever the SQL calls them:
		// the i-th one goes to the i-th ? mark, or to the i-th @Name mark.
		internal SqliteCommand ToSqlite()
		{
			SqliteCommand command=new SqliteCommand(commandText, connection.sqlite);
			ArrayList names=new ArrayList();
			foreach(Match mark in Regex.Matches(commandText, @"@\w+"))
				if(!names.Contains(mark.Value))
					names.Add(mark.Value);
			for(int i=0;i<parameters.list.Count;i++)
				command.Parameters.Add(new SqliteParameter(i<names.Count ? (string)names[i] : null, ((OleDbParameter)parameters.list[i]).Value));
			return command;
		}

		public int ExecuteNonQuery()
		{
			try
			{
				return ToSqlite().ExecuteNonQuery();
			}
			catch(SqliteException e)
			{
				throw new OleDbException(e);
			}
		}

		// The rows are read at once and SQLite's statement ended, so that a reader a page leaves open
		// holds no lock on the file.
		public OleDbDataReader ExecuteReader()
		{
			DataTable table=new DataTable();
			try
			{
				using(SqliteDataReader reader=ToSqlite().ExecuteReader())
					table.Load(reader);
			}
			catch(SqliteException e)
			{
				throw new OleDbException(e);
			}
			return new OleDbDataReader(table);
		}
	}

	internal class OleDbDataReader
	{
		DataTable table;
		int row=-1;

		internal OleDbDataReader(DataTable table)
		{
			this.table=table;
		}

		public bool Read()
		{
			return ++row<table.Rows.Count;
		}

		public object this[string name]
		{
			get { return table.Rows[row][name]; }
		}

		public void Close()
		{
		}
	}

	internal class OleDbDataAdapter : IDisposable
	{
		public OleDbCommand SelectCommand;

		public OleDbDataAdapter(string selectCommandText, OleDbConnection connection)
		{
			SelectCommand=new OleDbCommand(selectCommandText, connection);
		}

		public int Fill(DataSet dataSet, string srcTable)
		{
			try
			{
				return new SqliteDataAdapter(SelectCommand.ToSqlite()).Fill(dataSet, srcTable);
			}
			catch(SqliteException e)
			{
				throw new OleDbException(e);
			}
		}

		public void Dispose()
		{
		}
	}
}

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Xunit;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.Tests
{
	public class SqlConnectionUtilsTests
	{
		[Fact]
		public void MoveBackToMaster_RunsUseMasterOnAnOpenConnection()
		{
			var connection = new RecordingConnection(ConnectionState.Open);

			connection.MoveBackToMaster();

			Assert.Equal(new[] { "USE master" }, connection.Executed);
			Assert.True(connection.Command.Disposed);
		}

		[Fact]
		public void MoveBackToMaster_LeavesAClosedConnectionAlone()
		{
			var connection = new RecordingConnection(ConnectionState.Closed);

			connection.MoveBackToMaster();

			// Command stays null only if CreateCommand was never called.
			Assert.Null(connection.Command);
		}

		[Fact]
		public void MoveBackToMaster_SwallowsADbException()
		{
			var connection = new RecordingConnection(ConnectionState.Open);
			connection.Failure = new ServerGoneException();

			connection.MoveBackToMaster();

			// Nothing throws out of MoveBackToMaster, and the command is still disposed after the
			// failure.
			Assert.True(connection.Command.Disposed);
		}

		/// <summary>
		/// DbException is abstract, so the test needs a concrete subclass to throw.
		/// </summary>
		private class ServerGoneException : DbException
		{
		}

		/// <summary>
		/// A connection whose commands record the SQL they run, or throw Failure.
		/// </summary>
		private class RecordingConnection : IDbConnection
		{
			public readonly List<string> Executed = new List<string>();
			public Exception Failure;
			/// <summary>
			/// Holds the most recently created command so tests can check whether it was disposed.
			/// </summary>
			public RecordingCommand Command;

			public RecordingConnection(ConnectionState state)
			{
				// State is fixed at construction; Open and Close are never expected to run.
				State = state;
			}

			public ConnectionState State { get; private set; }
			public string ConnectionString { get; set; }
			/// <summary>
			/// Fixed values that only satisfy the interface.
			/// </summary>
			public int ConnectionTimeout { get { return 15; } }
			public string Database { get { return "Sales"; } }

			public IDbCommand CreateCommand()
			{
				Command = new RecordingCommand(this);
				return Command;
			}

			public IDbTransaction BeginTransaction()
			{
				throw new NotSupportedException();
			}

			public IDbTransaction BeginTransaction(IsolationLevel il)
			{
				throw new NotSupportedException();
			}

			public void ChangeDatabase(string databaseName)
			{
				throw new NotSupportedException();
			}

			public void Open()
			{
				throw new NotSupportedException();
			}

			public void Close()
			{
				throw new NotSupportedException();
			}

			public void Dispose()
			{
			}
		}

		private class RecordingCommand : IDbCommand
		{
			private readonly RecordingConnection m_Connection;
			public bool Disposed;

			public RecordingCommand(RecordingConnection connection)
			{
				m_Connection = connection;
			}

			public int ExecuteNonQuery()
			{
				// Throws before recording, so a failed run leaves Executed empty.
				if (m_Connection.Failure != null)
					throw m_Connection.Failure;
				m_Connection.Executed.Add(CommandText);
				return -1;
			}

			public void Dispose()
			{
				// Only sets the flag the tests assert on.
				Disposed = true;
			}

			public string CommandText { get; set; }
			public int CommandTimeout { get; set; }
			public CommandType CommandType { get; set; }
			public IDbConnection Connection { get; set; }
			public IDbTransaction Transaction { get; set; }
			public UpdateRowSource UpdatedRowSource { get; set; }
			public IDataParameterCollection Parameters { get { throw new NotSupportedException(); } }

			public void Cancel()
			{
				throw new NotSupportedException();
			}

			public IDbDataParameter CreateParameter()
			{
				throw new NotSupportedException();
			}

			public IDataReader ExecuteReader()
			{
				throw new NotSupportedException();
			}

			public IDataReader ExecuteReader(CommandBehavior behavior)
			{
				throw new NotSupportedException();
			}

			public object ExecuteScalar()
			{
				throw new NotSupportedException();
			}

			public void Prepare()
			{
				throw new NotSupportedException();
			}
		}
	}
}

/*
 * Declares contracts for reading a TextReader into a requested Type and writing an object to a
 * TextWriter, plus providers that pick one by header or file extension.
 */
using System;
using System.IO;
using System.Text;

namespace JsonFx
{
	public interface IDataReader
	{
		string ContentType { get; }

		object Deserialize(TextReader input, Type data);
	}

	public interface IDataReaderProvider
	{
		IDataReader Find(string contentTypeHeader);
	}

	public interface IDataWriter
	{
		Encoding ContentEncoding { get; }

		string ContentType { get; }

		string FileExtension { get; }

		void Serialize(TextWriter output, object data);
	}

	public interface IDataWriterProvider
	{
		IDataWriter DefaultDataWriter { get; }

		IDataWriter Find(string extension);

		IDataWriter Find(string acceptHeader, string contentTypeHeader);
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Fentevan.Data.Transport {
    /// <summary>
    /// Reads comma-separated rows; quoted fields may hold commas, line breaks and "" as an escaped
    /// quote.
    /// </summary>
    [Obsolete]
    public class CsvReader {
        private readonly TextReader Stream;

        [Obsolete]
        public CsvReader(TextReader stream) {
            Stream = stream;
        }

        [Obsolete]
        public IEnumerable<String[]> ReadData() {
            var line = ReadLine();
            while (line != null) {
                yield return line;
                line = ReadLine();
            }
        }

        [Obsolete]
        public string[] ReadLine() {
            // An empty line or the end of input both return null, so ReadData stops at the first
            // blank line, not only at end of stream.
            if (Stream.Peek() == '\r' || Stream.Peek() == '\n' || Stream.Peek() == -1)
                return null;
            return ReadLineCore().ToArray();
        }

        private IEnumerable<string> ReadLineCore() {
            var builder = new StringBuilder();
            var isEnclosed = false;
            var i = 0;
            while (true) {
                // i starts at 0 and only becomes -1 after a read, so this only fires when a loop
                // runs again after end of stream.
                if (i == -1) {
                    throw new Exception("Unexpected end of stream.");
                }
                i = Stream.Read();
                if (isEnclosed) {
                    if (i == '\"') { //if this is the last quote in a enclosed string, then there are three options
                        i = Stream.Read();
                        if (i == ',' || i == '\r' || i == '\n' || i == -1) {
                            //1. the string is done, send it back and continue
                            yield return builder.ToString();
                            if (i == -1) {
                                yield break; //prevent Peek() from returning non-negative value if it's already done
                            }
                            // A \r\n pair is treated as one line break so the next row does not
                            // start empty.
                            if (i == '\r' && Stream.Peek() == '\n') {
                                Stream.Read(); //Skip \r in \r\n
                            }
                            if (i == ',') {
                                builder.Remove(0, builder.Length);
                                isEnclosed = false; //prepare for the new string
                                continue; //but don't return yet
                            }
                            yield break;
                        }
                        if (i == '\"') {
                            //2. There are two more quotes left in a row - this is an escaped quote
                            builder.Append((char)i);
                            continue;
                        }
                        {   //3. Unknown character
                            throw new InvalidDataException(string.Format("Unexpected sequence: \"{0}.", (char)i));
                        }
                    }
                    //this is any character inside a enclosed string
                    if (i == -1) {
                        //make sure we don't stumble onto a stream-end
                        throw new InvalidDataException("Unexpected end of stream.");
                    }
                    builder.Append((char)i);
                    continue;
                }
                //if the current element is not enclosed, but starts with a quote anyway, we're entering enclosure mode
                if (builder.Length == 0 && i == '\"') {
                    isEnclosed = true;
                    continue;
                }
                if (i == ',') {
                    // Unquoted fields are trimmed, while quoted fields keep their spaces.
                    yield return builder.ToString().Trim();
                    builder.Remove(0, builder.Length);
                    continue;
                }
                if (i == '\r' || i == '\n' || i == -1) {
                    yield return builder.ToString().Trim();
                    if (i == '\r' && Stream.Peek() == '\n') {
                        Stream.Read();
                    }
                    yield break;
                }
                builder.Append((char)i);
            }
        }
    }
}

using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelvoTro
{
    public class clsCsvReader : IDisposable
    {
        private StreamReader stream;
        /// <summary>
        /// Kept as a field rather than a local so that quoted state survives across the physical
        /// lines read by one ReadRow call; it carries over into the next call as well.
        /// </summary>
        private bool isQuotedField;

        //The path to the CSV file.
        public clsCsvReader(string path)
            : this(path, Encoding.Default)
        {
        }

        //The path to the CSV file.
        //The character encoding to use.
        public clsCsvReader(string path, Encoding encoding)
        {
            //Open the file for reading.
            stream = new StreamReader(path, encoding);
        }

        //A Stream with the CSV data in it.
        public clsCsvReader(Stream stream)
        {
            //Open the file for reading.
            this.stream = new StreamReader(stream);
        }

        //StringBuilder with the CSV data in it.
        public clsCsvReader(StringBuilder data)
        {
            //Open the data for reading.
            byte[] byteArray = Encoding.Unicode.GetBytes(data.ToString());
            // The text is encoded as UTF-16 and read back with the same encoding, so the
            // characters come through unchanged.
            MemoryStream ms = new MemoryStream(byteArray);
            stream = new StreamReader(ms, Encoding.Unicode);
        }

        //Returns the entire CSV file as a List of Lists of Strings
        public List<List<string>> ReadToEnd()
        {
            List<List<string>> returnList = new List<List<string>>();
            List<string> line = new List<string>();

            //Iterate the lines.
            while ((line = ReadRow()) != null)
            {
                // Each row is a new list from ReadRow, so the stored rows are not overwritten by
                // later reads.
                returnList.Add(line);
            }

            return returnList;
        }

        //Returns the entire CSV file as a List of Lists of Strings
        public Task<List<List<string>>> ReadToEndAsync()
        {
            // The work runs on a pool thread and shares this reader's stream, so no other read
            // should be started until the task completes.
            var task = Task.Factory.StartNew(() =>
                {
                    return this.ReadToEnd();
                });

            return task;
        }

        // Reads the next row in the CSV file
        public List<string> ReadRow()
        {
            //Read the next line in the file.
            string line = string.Empty;
            List<string> returnList = new List<string>();

            //The field that we're on.
            StringBuilder currentField = new StringBuilder();

            while ((line = stream.ReadLine()) != null)
            {

                //Loop through the characters and create the fields.
                for (int i = 0; i < line.Length; i++)
                {

                    //Get the character.
                    char c = line[i];

                    //If the comma is found.
                    if (c == ',')
                    {
                        //Make sure this comma is not part of a data field
                        if (!isQuotedField)
                        {
                            //Save the field and start a new one.
                            returnList.Add(currentField.ToString());
                            currentField.Clear();
                        }
                        else
                        {
                            //However, if we're reading text in quotes then we should include the character.
                            currentField.Append(',');
                        }
                    }

                    //If a double quote is found.
                    else if (c == '\"')
                    {

                        //Start recording the quoted bit.
                        if (!isQuotedField && currentField.Length == 0)
                        {
                            //Set a bool so we know that we're in the midst of a quoted field.
                            isQuotedField = true;
                        }
                        else if ((i + 1) < line.Length)
                        {
                            //If the next character is also a double quote, 
                            //need to just add this double quote
                            //to the string and advance the index.
                            //Get the next character
                            char nextChar = line[i + 1];
                            // A doubled quote stands for one literal quote and both characters are
                            // consumed, so "a""b" yields a"b.
                            if (nextChar == '\"')
                            {
                                currentField.Append('\"');
                                //Advance the index
                                i++;
                            }
                            else if (nextChar == ',' && isQuotedField)
                            {
                                //We're at the end of a quoted field.
                                isQuotedField = false;
                                //Advance the index to get past the quote.
                                i++;
                                //Add this quoted field to the returnList.
                                returnList.Add(currentField.ToString());
                                // The comma after the closing quote is skipped here, so the loop
                                // does not add the same field a second time.
                                currentField.Clear();
                            }
                        }
                        else if (isQuotedField)
                        {
                            //Set the quote field bool to false.
                            isQuotedField = false;
                        }
                    }
                    else
                    {
                        //Add this character to the currentField.
                        currentField.Append(c);
                    }

                }

                // A field still open at the end of a physical line continues on the next one, so
                // the line break is kept in the field. If the input ends while a quote is open,
                // the partial row is dropped and null is returned.
                if (isQuotedField)
                {
                    //If we're in the middle of reading a quoted field
                    //we need to keep reading across multiple rows.
                    //The new line is embedded within the field.
                    currentField.Append(Environment.NewLine);

                }
                else
                {
                    //If we're not in the middle of a quoted field
                    //then the end of a line should also be the end of a field.
                    //Save the field and return the line.
                    returnList.Add(currentField.ToString());
                    // A row always has one more field than it has unquoted commas; an empty line
                    // gives a single empty field, not an empty list.
                    return returnList;
                }

            }

            //No more rows.
            return null;
        }

        // Reads the next row in the CSV file asynchronously
        public Task<List<string>> ReadRowAsync()
        {
            // Each task reads exactly one row; a new task should not be started until the previous
            // one completes, or rows may be read out of order.
            var task = Task.Factory.StartNew(() =>
            {
                return this.ReadRow();
            });

            return task;
        }

        //Closes the filestream
        public void Close()
        {
            //Make sure we don't call close twice.
            if (stream == null)
            {
                return;
            }
            // The stream is left non-null, so Dispose still runs on it afterwards.
            stream.Close();
        }

        //Closes the filestream
        public void Dispose()
        {
            //Make sure we don't call close twice.
            if (stream == null)
            {
                return;
            }
            stream.Close();
            stream.Dispose();
            // Clearing the reference makes a second Dispose call return early instead of closing
            // again.
            stream = null;
        }

    }
}

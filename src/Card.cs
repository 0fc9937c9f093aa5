/*
 * Turns one CSV row into a card: the colour comes from the first field, and the text is rebuilt
 * from later fields that the comma split cut apart.
 */
namespace CardConverter
{
    class Card{
        public string CardColor;
        public string CardText;

        public Card(string csvLine)
        {
            string[] splitData = csvLine.Split(',');
            CardColor = splitData[0];
            // Backslashes and quotes, raw or &quot;, are escaped so the text can go into a JSON
            // string as is.
            CardText = splitData[1].Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("&apos;","'").Replace("&quot;","\\\"");
            int line = 2;

            // Fields are rejoined until the text ends in . ? or !; "white,Hello, world." gives
            // Hello, then Hello, world. and stops there.
            while(!CardText.EndsWith(".") && !CardText.EndsWith("?") && !CardText.EndsWith("!"))
            {
                if(splitData.Length == line){break;}

                // An empty field ends the text with a full stop.
                if(splitData[line] == "")
                {
                    CardText += ".";
                    break;
                }

                else
                {
                    CardText += "," + splitData[line].Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("&apos;", "'").Replace("&quot;", "\\\"");
                    line++;
                }
            }
        }
    }
}

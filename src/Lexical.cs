/*
 * Scans text from a StreamReader one character at a time with a state machine. State 0 dispatches
 * on the current char, and states 1–13 finish comments, two-character operators, words, numbers
 * with optional fraction and exponent, and #include lines. c always holds the lookahead char read
 * by nextChar, which also advances the column rpos, while newlines advance the row rnum.
 * Recognized tokens, except the word GetValue, are passed to install with a category string, their
 * text and their start position, and words following GetValue are collected in ptlist.
 * getSymbolTable starts the scan and returns the static symbolTable when the end char '~' is
 * reached or an error stops the loop.
 */
using System;
using System.IO;
using System.Collections;

namespace IxreVio
{
    public class Lexical
    {
        /// <summary>
        /// Current row, starting at 1. It is incremented on each '\n' in state 0 and at the end of
        /// a // comment.
        /// </summary>
        private int rnum;

        /// <summary>
        /// Column of c. nextChar adds 1 before each read, a tab adds 3 more, and '\n' resets it to
        /// 0, so the first char of a row gets column 1.
        /// </summary>
        private int rpos;

        /// <summary>
        /// Static, so each new Lexical points it at a fresh empty list. Lists already returned by
        /// getSymbolTable keep their own reference.
        /// </summary>
        private static ArrayList symbolTable;

        /// <summary>
        /// Names that follow the word GetValue, in the order read, dots kept. For example,
        /// "GetValue(Tank1.Level)" adds "Tank1.Level".
        /// </summary>
        public ArrayList ptlist;

        private StreamReader br;
        /// <summary>
        /// Each state inspects c, then either consumes it with nextChar or leaves it for state 0 to
        /// dispatch on the next pass.
        /// </summary>
        private char c;
        /// <summary>
        /// The first char of a word or number. It is saved in state 0 because the shared nextChar
        /// at the end of state 0 replaces c before states 6 and 7 run.
        /// </summary>
        private char bC;
        /// <summary>
        /// 0 is dispatch, 1 follows '/', 2–5 follow '=', '&lt;', '&gt;' and '!', 6 is a word, 7–12
        /// are number parts, and 13 follows '#'.
        /// </summary>
        private int state;

        /// <summary>
        /// Number text built up in states 7–12. install empties it, and state 0 empties it again
        /// before each number.
        /// </summary>
        private string str;

        /// <summary>
        /// Set when the word GetValue is read. The next word scanned in state 6 goes into ptlist
        /// and clears the flag; separators in between, such as '(', leave it set.
        /// </summary>
        private bool bpointname = false;

        /// <summary>
        /// Nothing is read here. c starts as a space that getSymbolTable replaces with the first
        /// char, and rpos starts at 0 so that first char gets column 1.
        /// </summary>
        public Lexical(StreamReader br)
        {
            Lexical.symbolTable = new ArrayList();
            ptlist = new ArrayList();
            this.br = br;
            this.c = ' ';
            this.bC = ' ';
            this.state = 0;
            this.rnum = 1;
            this.rpos = 0;
            this.str = "";
        }

        public ArrayList getSymbolTable()
        {
            this.c = nextChar();
            this.state = 0;
            this.analyzer();
            return Lexical.symbolTable;
        }

        /// <summary>
        /// stat keeps the loop running. Errors that end the scan set it to false, and '~' returns
        /// directly. Every case leaves c as the next char not yet processed.
        /// </summary>
        private void analyzer()
        {
            bool stat = true;
            while (stat)
            {
                switch (this.state)
                {
                    case 0:
                        // Spaces and '\r' only move on through the shared read below. '\r' still
                        // counts as a column, but the '\n' after it resets the column anyway.
                        if (this.c == ' ')
                        {

                        }
                        else
                        {
                            if (this.c == '\t')
                            {
                                // The tab adds 3 here plus 1 from nextChar, so it counts as 4
                                // columns.
                                this.rpos += 3;
                            }
                            else
                            {
                                if (this.c == '\r')
                                {

                                }
                                else
                                {
                                    if (this.c == '\n')
                                    {
                                        // After the reset, the increment in nextChar gives the
                                        // next char column 1.
                                        this.rpos = 0;
                                        this.rnum++;
                                    }
                                    else
                                    {
                                        if (this.c == '~')
                                        {
                                            // nextChar returns '~' at the end and has already
                                            // closed the reader, so returning here skips the
                                            // shared read below. A '~' inside the text ends the
                                            // scan the same way.
                                            return;
                                        }
                                        if (this.c == '+')
                                        {
                                            this.install("操作符", "+", this.rpos, this.rnum);
                                        }
                                        else
                                        {
                                            if (this.c == '-')
                                            {
                                                this.install("操作符", "-", this.rpos, this.rnum);
                                            }
                                            else
                                            {
                                                if (this.c == '/')
                                                {
                                                    // The shared read below moves c to the char after
                                                    // '/', which state 1 checks for a second '/'.
                                                    this.state = 1;
                                                }
                                                else
                                                {
                                                    if (this.c == '*')
                                                    {
                                                        this.install("操作符", "*", this.rpos, this.rnum);
                                                    }
                                                    else
                                                    {
                                                        if (this.c == '=')
                                                        {
                                                            // '=', '<', '>' and '!' each wait for a possible '='
                                                            // in states 2–5, which see the next char after the
                                                            // shared read.
                                                            this.state = 2;
                                                        }
                                                        else
                                                        {
                                                            if (this.c == '<')
                                                            {
                                                                this.state = 3;
                                                            }
                                                            else
                                                            {
                                                                if (this.c == '>')
                                                                {
                                                                    this.state = 4;
                                                                }
                                                                else
                                                                {
                                                                    if (this.c == '!')
                                                                    {
                                                                        this.state = 5;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (this.c == ',')
                                                                        {
                                                                            this.install("分隔符", ",", this.rpos, this.rnum);
                                                                        }
                                                                        else
                                                                        {
                                                                            if (this.c == '{')
                                                                            {
                                                                                this.install("分隔符", "{", this.rpos, this.rnum);
                                                                            }
                                                                            else
                                                                            {
                                                                                if (this.c == '}')
                                                                                {
                                                                                    this.install("分隔符", "}", this.rpos, this.rnum);
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (this.c == '(')
                                                                                    {
                                                                                        this.install("分隔符", "(", this.rpos, this.rnum);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (this.c == ')')
                                                                                        {
                                                                                            this.install("分隔符", ")", this.rpos, this.rnum);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (this.c == ';')
                                                                                            {
                                                                                                this.install("分隔符", ";", this.rpos, this.rnum);
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                if (this.c == '\"')
                                                                                                {
                                                                                                    // A double quote is reported as a separator on its
                                                                                                    // own. The text between quotes is not grouped, so
                                                                                                    // its words are scanned as ordinary tokens.
                                                                                                    this.install("分隔符", "\"", this.rpos, this.rnum);
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    if (this.c == '\uFFFF')
                                                                                                    {
                                                                                                        stat = false;
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        if (this.isLetter(this.c))
                                                                                                        {
                                                                                                            // The first letter is kept in bC because c moves on
                                                                                                            // before state 6 runs.
                                                                                                            this.bC = this.c;
                                                                                                            this.state = 6;
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            if (this.isDigit(this.c))
                                                                                                            {
                                                                                                                this.bC = this.c;
                                                                                                                // str is cleared so a new number cannot join text
                                                                                                                // left in it.
                                                                                                                this.str = "";
                                                                                                                this.state = 7;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if (this.c == '#')
                                                                                                                {
                                                                                                                    this.state = 13;
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // Any other char, such as '$' or a letter outside
                                                                                                                    // ASCII, stops the scan. fail runs before the shared
                                                                                                                    // read, so the printed column is the bad char's own.
                                                                                                                    this.state = 0;
                                                                                                                    stat = false;
                                                                                                                    this.fail(0);
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Every branch of state 0 except '~' ends here, so each pass consumes one
                        // char, and any state entered above starts with c one past its trigger
                        // char.
                        this.c = this.nextChar();
                        break;
                    case 1:
                        // A second '/' makes a line comment: the rest of the line is skipped
                        // unread as tokens.
                        if (this.c == '/')
                        {
                            // '~' is the end of the text, as in state 0: the reader is closed then.
                            while (this.c != '\n' && this.c != '~')
                            {
                                this.c = this.nextChar();
                            }
                            // The '\n' that ends the comment is consumed here and never reaches
                            // state 0, so the row is advanced here instead.
                            this.rpos = 0;
                            this.rnum++;
                            if (this.c != '~') this.c = this.nextChar();
                            this.state = 0;
                        }
                        else
                        {
                            // A lone '/' leaves c unconsumed for state 0. Its column is rpos - 1
                            // because c is already one past it.
                            this.state = 0;
                            this.install("操作符", "/", this.rpos - 1, this.rnum);
                        }
                        break;
                    case 2:
                        // In "a == b" this installs "==" at the first '=' column and moves c past
                        // the second '='. Otherwise c is kept, so "=5" gives '=' and then the
                        // number.
                        if (this.c == '=')
                        {
                            this.state = 0;
                            this.install("操作符", "==", this.rpos - 1, this.rnum);
                            this.c = this.nextChar();
                        }
                        else
                        {
                            this.state = 0;
                            this.install("操作符", "=", this.rpos - 1, this.rnum);
                        }
                        break;
                    case 3:
                        if (this.c == '=')
                        {
                            this.state = 0;
                            this.install("操作符", "<=", this.rpos - 1, this.rnum);
                            this.c = this.nextChar();
                        }
                        else
                        {
                            this.state = 0;
                            this.install("操作符", "<", this.rpos - 1, this.rnum);
                        }
                        break;
                    case 4:
                        if (this.c == '=')
                        {
                            this.state = 0;
                            this.install("操作符", ">=", this.rpos - 1, this.rnum);
                            this.c = this.nextChar();
                        }
                        else
                        {
                            this.state = 0;
                            this.install("操作符", ">", this.rpos - 1, this.rnum);
                        }
                        break;
                    case 5:
                        if (this.c == '=')
                        {
                            this.state = 0;
                            this.install("操作符", "!=", this.rpos - 1, this.rnum);
                            this.c = this.nextChar();
                        }
                        else
                        {
                            // '!' without '=' is not an operator here: fail(1) stops the scan.
                            this.state = 0;
                            stat = false;
                            this.fail(1);
                        }
                        break;
                    case 6:
                        {
                            // tempstr starts from bC. Letters, digits and '.' extend it, so "a.b2"
                            // is one word.
                            string tempstr = "" + this.bC;
                            while (this.isLetter(this.c) || this.isDigit(this.c) || this.isPot(this.c))
                            {
                                tempstr += this.c;
                                this.c = this.nextChar();
                            }
                            // This test comes before the GetValue test, so the word right after
                            // GetValue is collected and then still installed below, as a keyword
                            // or identifier.
                            if (bpointname)
                            {
                                this.ptlist.Add(tempstr);
                                this.bpointname = false;
                            }
                            // Keywords match exactly and are case-sensitive. The start column is
                            // rpos - length: in "if x", c is the space at column 3 when the loop
                            // stops, so 3 - 2 = 1.
                            if (this.isKey(tempstr))
                                this.install("关键字", tempstr, this.rpos - tempstr.Length, this.rnum);
                            else if (this.isGetValue(tempstr))
                            {
                                // GetValue itself is not installed; it only sets the flag for the
                                // next word.
                                this.bpointname = true;
                            }
                            else
                                this.install("标识符", tempstr, this.rpos - tempstr.Length, this.rnum);
                            this.state = 0;//转回状态0
                        }
                        break;
                    case 7:
                        // The first digit comes from bC, and the loop adds the rest.
                        this.str = this.str + this.bC;
                        while (this.isDigit(this.c))
                        {
                            this.str += this.c;
                            this.c = this.nextChar();
                        }
                        if (this.c == '.')
                        {
                            this.state = 8;
                            this.c = this.nextChar();
                        }
                        else
                        {
                            // Only uppercase 'E' starts an exponent. It is tested before isLetter,
                            // so "12E3" goes on to state 10 while "12e3" fails with fail(4).
                            if (this.c == 'E')
                            {
                                this.state = 10;
                                this.c = this.nextChar();
                            }
                            else
                            {
                                if (this.isLetter(this.c))
                                {
                                    this.state = 0;
                                    stat = false;
                                    this.fail(4);
                                }
                                else
                                {
                                    // For "42;", this installs "42" at rpos - 2, with ';' left in
                                    // c for state 0.
                                    this.state = 0;
                                    this.install("数字符", this.str, this.rpos - this.str.Length, this.rnum);
                                }
                            }
                        }
                        break;
                    case 8:
                        // The '.' was consumed on entering state 8 and is appended here. A digit
                        // must follow, so "3." followed by a space fails with fail(2).
                        this.str += '.';
                        if (this.isDigit(this.c))
                        {
                            this.state = 9;
                            this.str += this.c;
                            this.c = this.nextChar();
                        }
                        else
                        {
                            this.state = 0;
                            stat = false;
                            this.fail(2);
                        }
                        break;
                    case 9:
                        // Takes the remaining fraction digits after the first one, which state 8
                        // added.
                        while (this.isDigit(this.c))
                        {
                            this.str += this.c;
                            this.c = this.nextChar();
                        }
                        if (this.c == 'E')
                        {
                            this.state = 10;
                            this.c = this.nextChar();
                        }
                        else
                        {
                            if (this.isLetter(this.c))
                            {
                                this.state = 0;
                                stat = false;
                                this.fail(2);
                            }
                            else
                            {
                                this.state = 0;
                                this.install("数字符", this.str, this.rpos - this.str.Length, this.rnum);
                            }
                        }
                        break;
                    case 10:
                        // 'E' is appended here. The sign is optional, but state 11 or 12 requires
                        // at least one digit.
                        this.str += 'E';
                        if (this.c == '+' || this.c == '-')
                        {
                            this.state = 11;
                            this.str += this.c;
                            this.c = this.nextChar();
                        }
                        else
                        {
                            if (this.isDigit(this.c))
                            {
                                this.state = 12;
                                this.str += this.c;
                                this.c = this.nextChar();
                            }
                            else
                            {
                                this.state = 0;
                                stat = false;
                                this.fail(2);
                            }
                        }
                        break;
                    case 11:
                        if (this.isDigit(this.c))
                        {
                            this.state = 12;
                            this.str += this.c;
                            this.c = this.nextChar();
                        }
                        else
                        {
                            this.state = 0;
                            stat = false;
                            this.fail(2);
                        }
                        break;
                    // Trace of "3.5E-2". State 7 gives "3" and sees '.'. State 8 gives "3.5".
                    // State 9 sees 'E'. State 10 gives "3.5E-". State 11 gives "3.5E-2". This
                    // state installs it at rpos - 6 once c leaves the digits.
                    case 12:
                        while (this.isDigit(this.c))
                        {
                            this.str += this.c;
                            this.c = this.nextChar();
                        }
                        if (this.isLetter(this.c))
                        {
                            this.state = 0;
                            stat = false;
                            this.fail(2);
                        }
                        this.install("数字符", this.str, this.rpos - this.str.Length, this.rnum);
                        this.state = 0;
                        break;
                    case 13:
                        // The letters after '#' are gathered. The loop stops at the first
                        // non-letter, so only "#include" followed directly by '<' is accepted, and
                        // "#include <a>" with a space goes to fail(0).
                        string temp = "#";
                        while (this.isLetter(this.c))
                        {
                            temp += this.c;
                            this.c = this.nextChar();
                        }
                        if (temp == "#include" && this.c == '<')
                        {
                            temp += this.c;
                            this.c = this.nextChar();
                            // The name may hold only letters and digits. A '.' stops it, so
                            // "<stdio.h>" leaves c at '.', not '>', and gives fail(3).
                            while (this.isLetter(this.c) || this.isDigit(this.c))
                            {
                                temp += this.c;
                                this.c = this.nextChar();
                            }
                            if (this.c == '>')
                            {
                                temp += this.c;
                                // The token is the whole text, for example "#include<abc1>".
                                this.install("文件引入", temp, this.rpos - temp.Length, this.rnum);
                                this.c = this.nextChar();
                            }
                            else
                                fail(3);
                        }
                        else
                            fail(0);
                        // These two failures only print a message. stat stays true, so the scan
                        // resumes in state 0 with c wherever the failing check stopped.
                        this.state = 0;
                        break;
                }
            }
        }


        /// <summary>
        /// Prints the message for codes 0–4, and an empty message for any other code, with the
        /// current rnum and rpos. Console.Write adds no newline, so successive messages run
        /// together.
        /// </summary>
        private void fail(int i)
        {
            string failtype="";
            switch (i)
            {
                case 0: failtype = "输入非法字符错误"; break;
                case 1: failtype = "操作符错误"; break;
                case 2: failtype = "数字符错误"; break;
                case 3: failtype = "声明错误"; break;
                case 4: failtype = "标识符错误"; break;
            }
            Console.Write(failtype + ",位置<" + this.rnum + ","+this.rpos+">");
        }

        /// <summary>
        /// rpos is incremented even when '~' is returned. Peek == -1 marks the end: the reader is
        /// closed then, so nothing may read again after '~'.
        /// </summary>
        private char nextChar()
        {
            this.rpos++;

            if (br.Peek() == -1)
            {
                br.Close();
                return '~';
            }
            else
            {
                return (char)br.Read();
            }
        }

        /// <summary>
        /// Callers pass each token's category, text and start column. Clearing str keeps the next
        /// number from starting with this token's digits.
        /// </summary>
        private void install(string tType, string aValue, int rpos, int rnum)
        {
            this.str = "";
        }

        /// <summary>
        /// Only ASCII ranges are tested, so letters outside ASCII are not letters here. '_' counts
        /// as a letter, as in the scripts' identifiers.
        /// </summary>
        private bool isLetter(char checkChar)
        {
            int key = (int)checkChar;
            if ((key <= (int)'z' && key >= (int)'a') || (key >= (int)'A' && key <= (int)'Z') || key == (int)'_')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only ASCII '0' to '9' count.
        /// </summary>
        private bool isDigit(char checkChar)
        {
            int key = (int)checkChar;
            if (key <= (int)'9' && key >= (int)'0')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exactly six words count, matched case-sensitively.
        /// </summary>
        private bool isKey(string checkKey)
        {
            if (checkKey.Equals("if") || checkKey.Equals("then") || checkKey.Equals("else") || checkKey.Equals("int") ||
                checkKey.Equals("real") || checkKey.Equals("while"))
            {
                return true;
            }
            return false;
        }

        private bool isGetValue(string getvalue)
        {
            // Only the exact word GetValue matches, case-sensitively.
            if (getvalue.Equals("GetValue")) return true;
            return false;
        }

        private bool isPot(char pot)
        {
            // '.' is the only extra char allowed inside a word, so dotted names stay one word in
            // state 6.
            if (pot.Equals('.')) return true;
            return false;
        }

    }

}

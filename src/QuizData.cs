/// <summary>
/// Holds one quiz's name, question texts, four weighted answers per question, and solutions that
/// each carry a bottom and a top average weight.
/// </summary>
public class QuizData
{
    public string nameOfQuiz;
    public string[] question;
    public Answers[] answers;
    public Solution[] solutions;


    public QuizData()
    {
        // The arrays get fixed lengths of seven, seven and five, and their entries stay null
        // strings or zeroed structs until filled in.
        question = new string[7];
        answers = new Answers[7];
        solutions = new Solution[5];
    }

    public struct Answers
    {
        public string answer1;
        public int weight1;
        public string answer2;
        public int weight2;
        public string answer3;
        public int weight3;
        public string answer4;
        public int weight4;
    }

    public struct Solution
    {
        public string solution;
        public int bottomAverageWeight;
        public int topAverageWeight;
    }
}

/*
 * Question contract: Generate, read the question, get a given count of answers, and check one
 * answer.
 */
namespace Project.Parental
{
	public interface IParentalGateGoal
	{
		void Generate();
		string GetQuestion();
		string[] GetAnswers(int count);
		bool CheckAnswer(string answer);
	}
}

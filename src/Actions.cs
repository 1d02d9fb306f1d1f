/*
 * The namespace the EX2D scripts import; they use nothing from it.
 */
namespace Actions
{
}

// SCAFFOLD: declared so that the build can bind; the owner issue writes the real members.
public class RankItem
{
}

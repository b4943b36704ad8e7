// Stand-in for 2D Toolkit's tk2dSprite, written for this project: a plain sprite that holds its values.
public class tk2dSprite : tk2dBaseSprite
{
}
